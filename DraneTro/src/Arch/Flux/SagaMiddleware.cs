using System.Collections.Generic;

namespace DraneTro.Arch.Flux {
    public class SagaMiddleware : IMiddleware {

        public SagaMiddleware() {
            m_sagas = new List<FluxSaga>();
        }

        /// <summary>
        /// Starts a FluxSaga that runs in the background once, 
        /// waiting for Actions that have been dispatched.
        /// </summary>
        /// <param name="saga">The FluxSaga to run.</param>
        public void Run(FluxSaga saga) {
            m_sagas.Add(saga);
        }

        Middleware IMiddleware.Apply(IMiddlewareContext context, Middleware next) {
            m_next = next;
            return RunSagas;
        }

        /// <summary>
        /// An exception from the chain stops the sagas from running for that action.
        /// </summary>
        object RunSagas(IAction action) {
            // Sagas run only after the rest of the chain has handled the action, so they see the
            // updated store state.
            var result = m_next(action);

            // Sagas added during this loop also receive the current action, because Count is read
            // on each pass.
            for (int i = 0; i < m_sagas.Count; i++) {
                var saga = m_sagas[i];
                saga.HandleAction(action);
            }

            return result;
        }

        readonly List<FluxSaga> m_sagas;

        Middleware m_next;
    }
}
