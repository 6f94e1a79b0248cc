/*
 * A non-consumable product; buying it switches ads off through AdManager.
 */
using UnityEngine;
using UnityEngine.Purchasing;
public class IAPNoAds : IAProduct {

    public IAPNoAds(string id, string name) : base(id, name, ProductType.NonConsumable) {

    }

    public override void Buy() {
        AdManager.Instance.SetNoAds();
    }
}
