/*
 * Exception thrown when module dependencies form a loop.
 */
using System;

namespace DraneTro.Arch.Flux {
    public class FluxModuleCircularDependencyException : Exception {
        public FluxModuleCircularDependencyException(string message) : base(message) {
        }
    }
}
