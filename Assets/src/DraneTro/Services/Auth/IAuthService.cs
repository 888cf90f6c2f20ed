/*
 * Authentication contract with an authenticated flag, an Authenticate call that yields a future
 * IAuthToken, and logout.
 */
using DraneTro.Async;

namespace DraneTro.Services.Auth
{
    public interface IAuthService
    {
        bool isAuthenticated { get; }
        Future<IAuthToken> Authenticate();
        Future Logout();
    }
}
