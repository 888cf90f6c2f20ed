/*
 * Single-completion promise with chaining: each combinator creates a result future, registers a
 * listener on the source through Listen and finishes the result from the source's exception or
 * from the future the continuation returns. Listen runs the listener at once when the source is
 * already done, and Finish records the outcome once and runs the queued listeners. A failure that
 * has no listener when it finishes is passed to AsyncRunner.Watch.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DraneTro.Async
{
    /// <summary>
    /// Continuations run when the future completes, or at once if it already has. A failure passes
    /// down the chain to the first Catch; one that reaches a future with no continuation by the end
    /// of the frame is reported through UnobservedError.
    /// </summary>
    public class Future
    {
        public static event Action<Exception> UnobservedError;

        List<Action> m_listeners;
        bool m_done;
        bool m_observed;
        Exception m_exception;

        internal Exception exception => m_exception;

        public static Future Value() => Done(null);
        public static Future<T> Value<T>(T value)
        {
            var future = new Future<T>();
            future.Resolve(value);
            return future;
        }

        public static Future Sync(Action action) => Run(action);
        public static Future<T> Sync<T>(Func<T> func) => Run<T>(func);
        public static Future Run(Action action) => Done(Try(action));
        public static Future Run(Func<Future> func) => Value().Next(func);
        /// <summary>
        /// Value() is already done, so func runs synchronously inside Listen, and any exception it
        /// throws fails the result.
        /// </summary>
        public static Future<T> Run<T>(Func<T> func) => Value().Next<T>(() => Value(func()));
        public static Future<T> Run<T>(Func<Future<T>> func) => Value().Next<T>(func);

        public static Future Delayed(float seconds)
        {
            var future = new Future();
            // Uses scaled time through Timer.Delayed and always finishes successfully.
            Timer.Delayed(seconds, () => future.Finish(null));
            return future;
        }

        /// <summary>
        /// Each action starts when the future of the previous one has completed.
        /// </summary>
        public static Future ForEach<T>(IEnumerable<T> items, Func<T, Future> action)
        {
            // Items are enumerated now, and each step runs only if the previous one succeeded:
            // with items a, b, c, if b's future fails, c's action never runs and the result fails
            // with b's exception.
            var future = Value();
            foreach (var item in items) {
                future = future.Next(() => action(item));
            }
            return future;
        }

        public Future Then(Action action) => Next(() => {
            action();
            // A null continuation future counts as done, so the result finishes when action
            // returns.
            return null;
        });
        public Future Then(Func<Future> action) => Next(action);
        public Future<U> Then<U>(Func<Future<U>> action) => Next<U>(action);
        public Future Catch<TException>() where TException : Exception => Catch<TException>(e => { });

        public Future Catch<TException>(Action<TException> handler) where TException : Exception
        {
            var result = new Future();
            // On success m_exception is null, which no TException matches, so success passes
            // through; a non-matching failure passes unchanged, and a matching one becomes the
            // handler's own exception or success.
            Listen(() => result.Finish(m_exception is TException e ? Try(() => handler(e)) : m_exception));
            return result;
        }

        public Future WhenComplete(Action action)
        {
            var result = new Future();
            // action runs on success and failure alike; an exception it throws replaces the
            // original outcome.
            Listen(() => result.Finish(Try(action) ?? m_exception));
            return result;
        }

        internal static Future Done(Exception exception)
        {
            var future = new Future();
            future.Finish(exception);
            return future;
        }

        internal static Exception Try(Action action)
        {
            try {
                action();
                return null;
            }
            catch (Exception e) {
                return e;
            }
        }

        internal void Listen(Action listener)
        {
            // Adding any listener counts as observing, so ReportIfUnobserved stays silent for this
            // future.
            m_observed = true;
            if (m_done)
                listener();
            else
                (m_listeners ?? (m_listeners = new List<Action>())).Add(listener);
        }

        internal void Finish(Exception exception)
        {
            if (m_done)
                throw new InvalidOperationException("The future is already completed");

            m_done = true;
            m_exception = exception;
            if (exception != null && !m_observed)
                AsyncRunner.instance.Watch(this);

            // The list is detached before the listeners run, so a listener that calls Listen here
            // runs at once instead of joining the list being iterated.
            var listeners = m_listeners;
            m_listeners = null;
            listeners?.ForEach(listener => listener());
        }

        internal void ReportIfUnobserved()
        {
            if (!m_observed)
                (UnobservedError ?? Debug.LogException)(m_exception);
        }

        /// <summary>
        /// On success runs next and completes as the future it returns does (a null one counts as done).
        /// </summary>
        internal Future Next(Func<Future> next)
        {
            var result = new Future();
            Listen(() => {
                Future inner = null;
                // A failed source skips next and hands its exception on; an exception thrown by
                // next fails the result.
                var error = m_exception ?? Try(() => inner = next());
                if (error != null || inner == null)
                    result.Finish(error);
                else
                    inner.Listen(() => result.Finish(inner.m_exception));
            });
            return result;
        }

        internal Future<U> Next<U>(Func<Future<U>> next)
        {
            var result = new Future<U>();
            Listen(() => {
                Future<U> inner = null;
                var error = m_exception ?? Try(() => inner = next());
                if (error != null || inner == null)
                    result.Finish(error ?? new NullReferenceException("The continuation returned no future"));
                else
                    inner.Listen(() => result.CopyFrom(inner));
            });
            return result;
        }
    }
}
