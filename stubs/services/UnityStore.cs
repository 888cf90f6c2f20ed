// Stand-in for the Unity IAP wrapper: every purchase answers unpaid.
using System;
using DraneTro.Async;
using UnityEngine;

namespace DraneTro.Purchasing.Unity
{
    public class UnityStore : IStore
    {
        public event Action<string> productRestored;

        public bool isInitialized { get; private set; }

        public Future Initialize(UnityStoreProductsSettings settings, IAPData iapData)
        {
            isInitialized = true;
            return Future.Value();
        }

        public Future BuyProduct(string productId)
        {
            Debug.Log("UnityStore: " + productId + " not paid");
            var completer = new Completer();
            completer.CompleteException(new StoreException(StoreError.UserError));
            return completer.future;
        }

        /// <summary>
        /// Tests only: the store reports a product the player already owns.
        /// </summary>
        public void RestoreForTests(string productId) => productRestored?.Invoke(productId);
    }
}
