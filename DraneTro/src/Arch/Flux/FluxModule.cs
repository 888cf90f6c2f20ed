/*
 * Gives each module type one shared instance, created on first access, and by default declares no
 * dependencies.
 */
namespace DraneTro.Arch.Flux {
    public class FluxModule<TInstaller> : IFluxModule where TInstaller : FluxModule<TInstaller>, new() {
        public static readonly TInstaller Instance = new TInstaller();

        public virtual IFluxModule[] GetDependencies() {
            return null;
        }
    }
}
