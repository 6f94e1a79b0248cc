// Stand-in for UnityEngine.Purchasing.UnityPurchasing (Unity IAP): no billing service; the store starts at once with the configured products, and no purchase ever succeeds.
using System;
using System.Linq;

namespace UnityEngine.Purchasing
{
    public static class UnityPurchasing
    {
        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            if (builder.products.Count == 0)
            {
                listener.OnInitializeFailed(InitializationFailureReason.NoProductsAvailable);
                return;
            }
            var store = new Store(listener, new ProductCollection(builder.products.Select(d => new Product(d))));
            listener.OnInitialized(store, store);
        }

        class Store : IStoreController, IExtensionProvider, IAppleExtensions
        {
            readonly IStoreListener listener;
            public ProductCollection products { get; }

            public Store(IStoreListener listener, ProductCollection products)
            {
                this.listener = listener;
                this.products = products;
            }

            // Billing can't be had here: every purchase fails.
            public void InitiatePurchase(Product product)
            {
                listener.OnPurchaseFailed(product, PurchaseFailureReason.PurchasingUnavailable);
            }

            public T GetExtension<T>() => this is T ext ? ext : default;

            // Nothing was ever bought, so there is nothing to restore; the restore itself succeeds.
            public void RestoreTransactions(Action<bool> callback) => callback?.Invoke(true);
        }
    }
}
