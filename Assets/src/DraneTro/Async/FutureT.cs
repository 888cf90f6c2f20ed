/*
 * Adds a result value to Future. Resolve stores the value before finishing so listeners see it,
 * and value continuations read m_value only after success. CopyFrom carries a value or a failure
 * from one typed future into another.
 */
using System;

namespace DraneTro.Async
{
    public class Future<T> : Future
    {
        T m_value;

        /// <summary>
        /// The value is kept: the result resolves with this future's value after action runs.
        /// </summary>
        public new Future<T> Then(Action action) => Then(value => action());
        public new Future Then(Func<Future> action) => Next(action);
        public new Future<U> Then<U>(Func<Future<U>> action) => Next<U>(action);
        public Future<T> Then(Action<T> action) => Next<T>(() => {
            action(m_value);
            return this;
        });
        public Future Then(Func<T, Future> action) => Next(() => action(m_value));
        public Future<U> Then<U>(Func<T, Future<U>> action) => Next<U>(() => action(m_value));

        public Future<T> Catch<TException>(Func<TException, T> handler) where TException : Exception
        {
            // The handler's value is wrapped in a finished future; an exception the handler throws
            // fails the result.
            return CatchAsync<TException>(e => Value(handler(e)));
        }

        /// <summary>
        /// A failure of type TException that passes the filter (if any) is replaced by the handler's future.
        /// </summary>
        public Future<T> CatchAsync<TException>(Func<TException, Future<T>> handler, Func<TException, bool> filter = null) where TException : Exception
        {
            var result = new Future<T>();
            Listen(() => {
                // inner stays this on success, when the failure isn't a TException, or when the
                // filter rejects it, so the result then copies this future's own outcome.
                Future<T> inner = this;
                var e = exception as TException;
                var error = e == null ? null : Try(() => {
                    if (filter == null || filter(e))
                        inner = handler(e);
                });
                if (error == null && inner == null)
                    error = new NullReferenceException("The handler returned no future");
                if (error != null)
                    result.Finish(error);
                else
                    inner.Listen(() => result.CopyFrom(inner));
            });
            return result;
        }

        internal void Resolve(T value)
        {
            m_value = value;
            Finish(null);
        }

        internal void CopyFrom(Future<T> future)
        {
            if (future.exception != null)
                Finish(future.exception);
            else
                Resolve(future.m_value);
        }
    }
}
