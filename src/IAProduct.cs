/*
 * Base for every store product: holds the store ID, display name and product type, all set once by
 * the constructor, and leaves Buy to subclasses, which deliver the item.
 */
using UnityEngine.Purchasing;

public abstract class IAProduct {
    public string ID { get; private set; }
    public string Name { get; private set; }
    public ProductType ProductType { get; private set; }

    public IAProduct(string id, string name, ProductType productType) {
        this.ID = id;
        this.Name = name;
        this.ProductType = productType;
    }

    public abstract void Buy();
}
