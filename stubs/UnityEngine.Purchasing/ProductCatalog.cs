// Stand-in for UnityEngine.Purchasing.ProductCatalog (Unity IAP's IAP Catalog): each product's price as set in the store consoles, which the store reports as its localised price.
using System.Collections.Generic;
using System.Globalization;

namespace UnityEngine.Purchasing
{
    public static class ProductCatalog
    {
        static readonly Dictionary<string, decimal> prices = new Dictionary<string, decimal>();

        /// <summary>Host API: the price in US dollars of the product with this id.</summary>
        public static void SetPrice(string id, decimal usd) => prices[id] = usd;

        // Unity's fake store prices a product missing from the catalog at $0.01.
        internal static ProductMetadata Metadata(string id)
        {
            decimal usd = prices.TryGetValue(id, out decimal p) ? p : 0.01m;
            return new ProductMetadata
            {
                localizedPrice = usd,
                localizedPriceString = "$" + usd.ToString("0.00", CultureInfo.InvariantCulture),
                isoCurrencyCode = "USD",
                localizedTitle = id,
            };
        }
    }
}
