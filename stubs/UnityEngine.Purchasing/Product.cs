// Stand-in for UnityEngine.Purchasing.Product and its parts (Unity IAP): a configured product with the price the store reports; a receipt only once bought.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Purchasing
{
    public class ProductDefinition
    {
        public string id { get; }
        public ProductType type { get; }

        internal ProductDefinition(string id, ProductType type)
        {
            this.id = id;
            this.type = type;
        }
    }

    // What the store says of a product.
    public class ProductMetadata
    {
        public string localizedPriceString = string.Empty;
        public string localizedTitle = string.Empty;
        public string localizedDescription = string.Empty;
        public string isoCurrencyCode = string.Empty;
        public decimal localizedPrice;
    }

    public class Product
    {
        public ProductDefinition definition { get; }
        // What the store says of it: its price in the ProductCatalog.
        public ProductMetadata metadata => ProductCatalog.Metadata(definition.id);
        public bool availableToPurchase { get; } = true;
        // Proof of purchase; null until bought.
        public string receipt { get; internal set; }
        public bool hasReceipt => !string.IsNullOrEmpty(receipt);

        internal Product(ProductDefinition definition)
        {
            this.definition = definition;
        }
    }

    public class ProductCollection
    {
        readonly List<Product> all;

        internal ProductCollection(IEnumerable<Product> products)
        {
            all = products.ToList();
        }

        // The product with that id, or null.
        public Product WithID(string id) => all.FirstOrDefault(p => p.definition.id == id);
    }

    public class PurchaseEventArgs
    {
        public Product purchasedProduct { get; }

        internal PurchaseEventArgs(Product purchasedProduct)
        {
            this.purchasedProduct = purchasedProduct;
        }
    }
}
