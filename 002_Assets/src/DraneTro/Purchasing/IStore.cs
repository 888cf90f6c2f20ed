using System;
using DraneTro.Async;

namespace DraneTro.Purchasing
{
    public interface IStore
    {
        event Action<string> productRestored;
        // Fails with a StoreException when the product isn't paid for.
        Future BuyProduct(string productId);
    }
}
