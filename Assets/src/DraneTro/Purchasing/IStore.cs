using System;
using DraneTro.Async;

namespace DraneTro.Purchasing
{
    public interface IStore
    {
        event Action<string> productRestored;
        /// <summary>
        /// Fails with a StoreException when the product isn't paid for.
        /// </summary>
        Future BuyProduct(string productId);
    }
}
