/*
 * Async contract for signing a user in and out, linking a VK token and syncing progress.
 */
using DraneTro.Async;

namespace Assets.game.logic.server
{
    public interface IServer
    {
        bool isAuthenticated { get; }
        Future Login(string userId, string token);
        Future Logout();
        Future LinkVK(string vkAccessToken);
        Future Sync();
    }
}
