using System;

namespace DraneTro.Arch.Flux {
    /// <summary>
    /// Base class for flux store.
    /// </summary>
    public abstract class FluxStore : IStore {

        readonly string m_dispatchToken;
        readonly IDispatcher m_dispatcher;

        /// <summary>
        /// Dispatch token.
        /// </summary>
        public string dispatchToken { get { return m_dispatchToken; } }

        /// <summary>
        /// Dispatcher.
        /// </summary>
        public IDispatcher dispatcher { get { return m_dispatcher; } }

        /// <summary>
        /// Store constructor.
        /// </summary>
        /// <param name="dispatcher"></param>
        public FluxStore(IDispatcher dispatcher) {
            if (dispatcher == null)
                throw new ArgumentNullException("dispatcher");

            m_dispatcher = dispatcher;

            m_dispatchToken = dispatcher.Register(Reduce);
        }

        /// <summary>
        /// Called once per dispatch for every action, so implementations must ignore actions they
        /// do not handle.
        /// </summary>
        protected abstract void Reduce(IAction action);
    }
}
