using System;

namespace DraneTro.Arch.Flux {
    /// <summary>
    /// Wraps the host container's resolve and register functions so that modules can share
    /// services.
    /// </summary>
    public class FluxModuleContext {

        public FluxModuleContext(Func<Type, object> resolver, Action<Type, object> register) {
            if (resolver == null)
                throw new ArgumentNullException("resolver");

            m_resolver = resolver;

            if (register == null)
                throw new ArgumentNullException("register");

            m_register = register;
        }

        /// <summary>
        /// Resolve instance of T.
        /// </summary>
        /// <returns>Instance of T.</returns>
        public T Resolve<T>() {
            // The cast throws if the resolver returns an object of another type. A null result
            // passes only for reference types.
            return (T)m_resolver(typeof(T));
        }

        /// <summary>
        /// Register object instance for type T.
        /// </summary>
        /// <param name="obj">Instance.</param>
        public void Register<T>(object obj) {
            // The instance is not checked against T here.
            m_register(typeof(T), obj);
        }

        readonly Func<Type, object> m_resolver;
        readonly Action<Type, object> m_register;
    }
}
