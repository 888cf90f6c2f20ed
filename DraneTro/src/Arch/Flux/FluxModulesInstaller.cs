/*
 * Installs modules depth first, so each module's dependencies enter the installed list before the
 * module itself, and a module reached twice is added once. A pending list holds the current
 * dependency path and detects loops. The store, saga and validator installers walk the installed
 * list in that order.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace DraneTro.Arch.Flux {
    public class FluxModulesInstaller {

        public FluxModulesInstaller(FluxModuleContext context) {
            m_context = context ?? throw new ArgumentNullException("context");
        }

        public List<IFluxModule> GetInstallers() {
            // Returns the live list, not a copy.
            return m_installers;
        }

        public FluxModuleContext GetContext() {
            return m_context;
        }

        /// <summary>
        /// Install module and all its dependencies.
        /// </summary>
        /// <param name="installer">Module.</param>
        public void Install(IFluxModule installer) {
            if (installer == null)
                throw new ArgumentNullException("installer");

            if (m_installers.Contains(installer))
                return;

            if (m_pendingInstallers.Contains(installer)) {
                // For A needing B and B needing A, pending is [A, B] when A comes back, so the
                // message reads "A -> B -> A".
                var chain = m_pendingInstallers
                    .SkipWhile(it => it != installer)
                    .Aggregate("", (s, it) => s + it.GetType().Name + " -> ");
                throw new FluxModuleCircularDependencyException(chain + installer.GetType().Name);
            }

            m_pendingInstallers.Add(installer);

            var dependencies = installer.GetDependencies();
            if (dependencies != null) {
                foreach (var dependency in dependencies) {
                    Install(dependency);
                }
            }

            m_pendingInstallers.Remove(installer);
            m_installers.Add(installer);
        }

        readonly FluxModuleContext m_context;
        readonly List<IFluxModule> m_installers = new List<IFluxModule>();
        readonly List<IFluxModule> m_pendingInstallers = new List<IFluxModule>();
    }
}
