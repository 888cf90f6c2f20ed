/*
 * Apply stores the next stage and returns that same stage, so the chain passes through unchanged.
 * Log writes an action's nested type name and indented JSON when the static logging flag is set,
 * then calls the stored stage.
 */
using UnityEngine;

namespace DraneTro.Arch.Flux {
    public class LoggerMiddleware : IMiddleware {

        Middleware m_next;

        Middleware IMiddleware.Apply(IMiddlewareContext context, Middleware next) {
            m_next = next;
            return next;
        }

        object Log(IAction action) {
            if (logging) {
                var payload = JsonUtility.ToJson(action, true);
                Debug.LogFormat("Dispatch {0}: {1}", ActionHelpers.GetFullType(action), payload);
            }

            return m_next(action);
        }

        static bool logging { get; set; } = false;
    }
}
