/*
 * Checks each action against the validators in the order they were added before passing it on. The
 * first validator that returns an exception stops the action: the reject callback gets it, and the
 * exception becomes the dispatch result instead of being thrown.
 */
using System;
using System.Collections.Generic;

namespace DraneTro.Arch.Flux {
    public sealed class ValidatorMiddleware : IMiddleware {

        public ValidatorMiddleware(Action<IAction, Exception> rejectCallback) {
            // A null callback becomes a no-op, so Validate can call it unconditionally.
            m_rejectCallback = rejectCallback ?? ((a, e) => {});

            m_validators = new List<IFluxValidator>();
        }

        public void Add(IFluxValidator validator) {
            if (validator == null)
                throw new ArgumentNullException("validator");

            if (m_validators.Contains(validator))
                throw new InvalidOperationException("validator already added");

            m_validators.Add(validator);
        }

        public Middleware Apply(IMiddlewareContext context, Middleware next) {
            m_next = next;
            return Validate;
        }

        object Validate(IAction action) {
            // The list is read on each dispatch, so validators added after Apply still take
            // effect; an empty list passes every action through.
            for (int i = 0; i < m_validators.Count; i++) {
                var exception = m_validators[i].Validate(action);
                if (exception != null) {
                    m_rejectCallback(action, exception);
                    return exception;
                }
            }

            return m_next(action);
        }

        readonly List<IFluxValidator> m_validators;
        readonly Action<IAction, Exception> m_rejectCallback;
        Middleware m_next;
    }
}
