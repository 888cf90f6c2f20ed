using System;
using Assets.game.logic.server;
using DraneTro.Async;
using DraneTro.Logging;
using DraneTro.Social;
using DraneTro.Unity;

namespace Assets.game.scenes.commands
{
    internal sealed class LoginCommand
    {
        private static readonly ILog m_log = LogManager.GetLogger(typeof(LoginCommand));

        private readonly ISocialManager m_social = Locator.Resolve<ISocialManager>();
        private readonly IServer m_server = Locator.Resolve<IServer>();
        private bool m_silent;
        private bool m_showLock;

        public LoginCommand SetSilent(bool silent)
        {
            m_silent = silent;
            return this;
        }

        /// <summary>
        /// A shown lock tells the player when the sign-in fails.
        /// </summary>
        public LoginCommand SetShowLock(bool showLock)
        {
            m_showLock = showLock;
            return this;
        }

        /// <summary>
        /// Social sign-in, then the server session with the social token. A declined or failed
        /// sign-in is logged and the command completes, so the game goes on offline.
        /// </summary>
        public Future Execute()
        {
            return Future.Value().
                Then(() => m_social.Authenticate(m_silent)).
                Then(() => m_social.GetToken()).
                Then(token => m_server.Login(m_social.userId, token)).
                Catch<Exception>(ex =>
                {
                    m_log.WarnFormat("Sign-in failed: {0}", ex.Message);
                    if (m_showLock)
                        Locator.Resolve<IAppRouter>().Alert(DraneTro.Localization.Localization.Localize("ERROR_TITLE"), ex.Message, true);
                });
        }
    }
}
