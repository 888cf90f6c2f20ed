/*
 * Error kinds for the Facebook provider: a null response or an error response.
 */
namespace DraneTro.Services.Providers.Facebook
{
    public enum FacebookProviderError
    {
        NullResponse,
        ErrorResponse
    }
}
