/*
 * Hands progress synchronisation to the located server and returns the server's future.
 */
using Assets.game.logic.server;
using DraneTro.Async;
using DraneTro.Unity;

namespace Assets.game.scenes.commands
{
    internal sealed class SyncProgressCommand
    {
        private readonly IServer m_server = Locator.Resolve<IServer>();

        public Future Execute()
        {
            return m_server.Sync();
        }
    }
}
