using System;
using System.Collections.Generic;

namespace DraneTro.Arch.Flux {
    /// <summary>
    /// Base for background handlers that react to actions after they are dispatched.
    /// </summary>
    public abstract class FluxSaga {

        readonly List<IHandler> m_handlers;
        readonly IDispatcher m_dispatcher;

        /// <summary>
        /// Dispatcher.
        /// </summary>
        public IDispatcher dispatcher { get { return m_dispatcher; } }

        /// <summary>
        /// Saga constructor.
        /// </summary>
        /// <param name="dispatcher">Dispatcher</param>
        public FluxSaga(IDispatcher dispatcher) {
            if (dispatcher == null)
                throw new ArgumentNullException("dispatcher");

            m_dispatcher = dispatcher;

            // Handlers run in the order they were registered with TakeEvery.
            m_handlers = new List<IHandler>();
        }

        /// <summary>
        /// Begins polling for actions of a specific type.
        /// Handler will be called for each dispatched action of specific type.
        /// </summary>
        /// <typeparam name="TAction">Action type</typeparam>
        /// <param name="callback">Handler for action</param>
        protected void TakeEvery<TAction>(Action<TAction> callback) where TAction : class, IAction {
            if (callback == null)
                throw new ArgumentNullException("callback");

            // The same callback can be added more than once and then runs once per registration.
            m_handlers.Add(new TakeEveryHandler<TAction>(callback));
        }

        /// <summary>
        /// Notify handlers about dispatched action.
        /// </summary>
        /// <param name="action"></param>
        internal void HandleAction(IAction action) {
            // Every handler sees every action, and each one filters by type on its own.
            for (int i = 0; i < m_handlers.Count; i++) {
                var handler = m_handlers[i];

                handler.Handle(action);
            }
        }

        sealed class TakeEveryHandler<TAction> : IHandler where TAction : class, IAction {

            public TakeEveryHandler(Action<TAction> callback) {
                m_callback = callback;
            }

            void IHandler.Handle(IAction action) {
                // Matches derived action types as well as the exact type.
                if (action is TAction concreteAction) {
                    m_callback(concreteAction);
                }
            }

            readonly Action<TAction> m_callback;
        }

        interface IHandler {
            void Handle(IAction action);
        }
    }
}
