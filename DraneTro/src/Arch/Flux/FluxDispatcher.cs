/*
 * Sends each action to every registered callback, and lets a callback make others run first
 * through WaitFor. Dispatch passes the action through a middleware chain built once in the
 * constructor, whose innermost stage runs the callbacks while the payload is held in a field. A
 * dispatch counter marks which callbacks have run, so each runs at most once per dispatch, and a
 * dispatch started while callbacks run is rejected.
 */
using System;
using System.Collections.Generic;

namespace DraneTro.Arch.Flux {
    /// <summary>
    /// Base class for flux dispatcher.
    /// </summary>
    public class FluxDispatcher : IDispatcher {
        private const string PREFIX = "ID_";

        public bool isDispatching { get { return m_isDispatching; } }

        public FluxDispatcher(MiddlewareBuilder middleware) {

            m_callbacks = new Dictionary<string, CallbackData>();
            m_isDispatching = false;
            m_lastID = 1;

            m_dispatchID = 1;

            var ctx = new MiddlewareContext(this);
            // The context gives middleware this dispatcher so stages can dispatch again;
            // DispatchInternal is the innermost stage.
            m_dispatch = middleware(ctx, DispatchInternal);
        }

        public string Register(Action<IAction> callback) {
            if (callback == null)
                throw new ArgumentNullException("callback");

            var id = PREFIX + (m_lastID++);

            // A pendingID equal to the current counter makes WaitFor treat a callback registered
            // mid-dispatch as already run; the next dispatch raises the counter, so it runs then.
            m_callbacks.Add(id, new CallbackData {
                callback = callback,
                handleID = m_dispatchID,
                pendingID = m_dispatchID
            });

            return id;
        }

        public void Uregister(string dispatchToken) {
            if (dispatchToken == null)
                throw new ArgumentNullException("dispatchToken");

            // Same as Facebook Flux, we do not throw error for invalid token.
            m_callbacks.Remove(dispatchToken);
        }

        public void WaitFor(params string[] dispatchTokens) {
            if (dispatchTokens == null)
                throw new ArgumentNullException("dispatchTokens");

            for (var ii = 0; ii < dispatchTokens.Length; ii++) {
                var token = dispatchTokens[ii];
                var found = m_callbacks.TryGetValue(token, out var callback);
                if (!found)
                    throw new ArgumentException("Token " + token + " does not map to a registered callback.", "dispatchTokens");
                // A matching pendingID means the callback already ran or is running now, so
                // waiting again does nothing and two callbacks waiting on each other do not
                // recurse.
                if (callback.pendingID == m_dispatchID) {
                    continue;
                }
                InvokeCallback(callback);
            }
        }

        public object Dispatch(IAction payload) {
            if (payload == null)
                throw new ArgumentNullException("payload");

            return m_dispatch(payload);
        }

        object DispatchInternal(IAction payload) {
            // A dispatch issued from inside a callback passes through middleware again and is
            // rejected here.
            if (m_isDispatching)
                throw new InvalidOperationException("Cannot dispatch in the middle of a dispatch.");

            StartDispatching(payload);
            try {
                // Runs over a copy of the tokens, so callbacks may register and unregister stores.
                foreach (var id in new List<string>(m_callbacks.Keys)) {
                    // Skips callbacks unregistered during this dispatch, and those that already ran
                    // earlier in it through WaitFor.
                    if (!m_callbacks.TryGetValue(id, out var callback) || callback.pendingID == m_dispatchID) {
                        continue;
                    }
                    InvokeCallback(callback);
                }
                return null;
            } finally {
                // Runs even when a callback throws, so the dispatcher does not stay stuck in the
                // dispatching state.
                StopDispatching();
            }
        }

        void InvokeCallback(CallbackData data) {
            // Set before the call so a WaitFor loop back to this callback finds it already run.
            data.pendingID = m_dispatchID;
            data.callback(m_pendingPayload);
            data.handleID = m_dispatchID;
        }

        void StartDispatching(IAction payload) {
            m_pendingPayload = payload;
            m_isDispatching = true;
            // Makes every stored pendingID stale, so all callbacks are due again.
            m_dispatchID++;
        }

        void StopDispatching() {
            m_pendingPayload = null;
            m_isDispatching = false;
        }

        readonly Dictionary<string, CallbackData> m_callbacks;
        readonly Middleware m_dispatch;

        bool m_isDispatching;
        ulong m_lastID;
        IAction m_pendingPayload;
        uint m_dispatchID;

        private class MiddlewareContext : IMiddlewareContext {
            public IDispatcher dispatcher { get; private set; }

            public MiddlewareContext(IDispatcher dispatcher) {
                this.dispatcher = dispatcher;
            }
        }
        private class CallbackData {
            public Action<IAction> callback;
            public uint handleID;
            public uint pendingID;
        }
    }
}
