// Stand-in for the Unity IAP wrapper: every purchase answers unpaid unless a test says otherwise.
using System;
using DraneTro.Async;
using UnityEngine;

namespace DraneTro.Purchasing.Unity
{
    public class UnityStore : IStore
    {
        private bool m_paidForTests;

        public event Action<string> productRestored;

        public bool isInitialized { get; private set; }

        public Future Initialize(UnityStoreProductsSettings settings, IAPData iapData)
        {
            isInitialized = true;
            return Future.Value();
        }

        public Future BuyProduct(string productId)
        {
            Debug.Log("UnityStore: " + productId + (m_paidForTests ? " paid" : " not paid"));
            if (m_paidForTests)
                return Future.Value();
            var completer = new Completer();
            completer.CompleteException(new StoreException(StoreError.UserError));
            return completer.future;
        }

        // Tests only: purchases answer paid from now on.
        public void SetPaidForTests(bool paid) => m_paidForTests = paid;

        // Tests only: the store reports a product the player already owns.
        public void RestoreForTests(string productId) => productRestored?.Invoke(productId);
    }
}
