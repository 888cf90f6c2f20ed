/*
 * Signs the player out of the social network and then out of the game server. The server logout is
 * chained after the social logout's future, so it starts only once that one completes.
 */
using DraneTro.Unity;
using DraneTro.Async;
using DraneTro.Social;
using Assets.game.logic.account;
using Assets.game.logic.server;

namespace Assets.game.scenes.commands
{
    internal sealed class LogoutCommand
    {
        private readonly ISocialManager m_social = Locator.Resolve<ISocialManager>();
        private readonly IServer m_server = Locator.Resolve<IServer>();



        public LogoutCommand()
        {
        }

        public Future Execute()
        {
            return Future.Value().Then(() =>
            {
                return m_social.LogOut();
            }).Then(() =>
            {
                return m_server.Logout();
            });
        }
    }
}
