/*
 * Implements the server contract without any network calls. Each call runs its check inside
 * Future.Sync, except Sync, which returns Future.Value(). Only the user id from Login is kept.
 */
using System;
using DraneTro.Async;
using DraneTro.Logging;

namespace Assets.game.logic.server
{
    /// <summary>
    /// Reaches no server: the session lives in memory, progress stays in the local storage and a VK
    /// link is only checked against the session.
    /// </summary>
    public class OfflineServer : IServer
    {
        private static readonly ILog m_log = LogManager.GetLogger(typeof(OfflineServer));

        private string m_userId;

        /// <summary>
        /// The connection arguments are accepted but not used.
        /// </summary>
        public OfflineServer(string apiUrl, string cryptKey, int attempts)
        {
        }

        /// <summary>
        /// True from a successful Login until Logout clears the id.
        /// </summary>
        public bool isAuthenticated { get { return m_userId != null; } }

        public Future Login(string userId, string token)
        {
            return Future.Sync(() =>
            {
                // A null or empty id throws and leaves any earlier session in place.
                if (string.IsNullOrEmpty(userId))
                    throw new ArgumentException("No user id to sign in with");
                // A second Login replaces the id without a Logout.
                m_userId = userId;
                m_log.DebugFormat("Offline session for {0}", userId);
            });
        }

        public Future Logout()
        {
            return Future.Sync(() =>
            {
                m_userId = null;
            });
        }

        public Future LinkVK(string vkAccessToken)
        {
            return Future.Sync(() =>
            {
                // The token is never read; only the presence of a session is checked.
                if (!isAuthenticated)
                    throw new InvalidOperationException("LinkVK unavailable: no session");
                m_log.DebugFormat("VK linked to {0}", m_userId);
            });
        }

        public Future Sync()
        {
            // Nothing is sent, since progress is not uploaded anywhere.
            return Future.Value();
        }
    }
}
