/*
 * A consumable crystal pack. Its delivered amount is base plus bonus, fixed when it is
 * constructed, and Buy credits that amount through CrystalManager.
 */
using UnityEngine;
using UnityEngine.Purchasing;
public class IAPack : IAProduct {

    public int Crystals { get; private set; }
    public int BaseCrystals { get; private set; }
    public int BonusCrystals { get; private set; }
    private float price;

    public IAPack(string id, string name, int baseCrystals, int bonus) : base(id, name, ProductType.Consumable) {
        this.BaseCrystals = baseCrystals;
        this.BonusCrystals = bonus;
        this.Crystals = baseCrystals + bonus;
    }

    public override void Buy() {
        CrystalManager.Instance.Add(Crystals, true);
    }



}
