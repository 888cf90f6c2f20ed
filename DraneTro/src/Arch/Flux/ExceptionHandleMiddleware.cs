/*
 * Middleware stage that wraps the rest of the dispatch chain in a try block and returns the
 * handler's result in place of any exception thrown downstream.
 */
using System;

namespace DraneTro.Arch.Flux {
    public class ExceptionHandleMiddleware : IMiddleware {

        Middleware m_next;
        readonly Func<Exception, object> m_handler;

        public ExceptionHandleMiddleware(Func<Exception, object> handler) {
            if (handler == null)
                throw new ArgumentNullException("handler");

            m_handler = handler;
        }

        /// <summary>
        /// Handle reads the stored next stage on every call, so an instance serves only the chain
        /// it was last applied to.
        /// </summary>
        public Middleware Apply(IMiddlewareContext context, Middleware next) {
            m_next = next;

            return Handle;
        }

        object Handle(IAction action) {
            try {
                return m_next(action);
            } catch (Exception e) {
                return m_handler(e);
            }
        }
    }
}
