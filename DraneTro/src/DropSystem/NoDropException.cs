/*
 * Thrown when a builder has no drop left; the message names the builder.
 */
using System;

namespace DraneTro.DropSystem {
    public class NoDropException : InvalidOperationException {
        public NoDropException(string dropBuilderName) : base($"No drop at {dropBuilderName}")
        { }
    }
}
