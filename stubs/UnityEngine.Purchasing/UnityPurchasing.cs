// Stand-in for UnityEngine.Purchasing.UnityPurchasing (Unity IAP): no billing service; the store starts on a later frame with the configured products priced from the ProductCatalog, and a purchase is answered, on a later frame, as failed.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("Game.Tests")]

namespace UnityEngine.Purchasing
{
    public static class UnityPurchasing
    {
        // Test-only: product ids whose next purchase the store accepts.
        static readonly HashSet<string> approved = new HashSet<string>();

        /// <summary>For a test's own call only: the next purchase of this product succeeds.</summary>
        internal static void ApproveNextPurchase(string productId) => approved.Add(productId);

        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            var products = builder.products.Select(d => new Product(d)).ToList();
            UnityUtil.RunLater(() =>
            {
                if (products.Count == 0)
                {
                    listener.OnInitializeFailed(InitializationFailureReason.NoProductsAvailable);
                    return;
                }
                var store = new Store(listener, new ProductCollection(products));
                listener.OnInitialized(store, store);
            });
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

            // Billing can't be had here: the purchase fails, unless a test approved it.
            public void InitiatePurchase(Product product)
            {
                UnityUtil.RunLater(() =>
                {
                    if (approved.Remove(product.definition.id))
                    {
                        product.receipt = "{\"Store\":\"fake\",\"TransactionID\":\"" + Guid.NewGuid() + "\"}";
                        listener.ProcessPurchase(new PurchaseEventArgs(product));
                    }
                    else listener.OnPurchaseFailed(product, PurchaseFailureReason.PurchasingUnavailable);
                });
            }

            public T GetExtension<T>() => this is T ext ? ext : default;

            // Purchases are answered as they are made, so there is nothing to restore; the restore itself succeeds.
            public void RestoreTransactions(Action<bool> callback) => callback?.Invoke(true);
        }
    }
}
