/*
 * Holds the purchasable upgrade items. `Awake` only publishes the instance, and `Init` must run
 * before any lookup, because the inventory is null until then.
 */
using System.Collections.Generic;
using UnityEngine;

public enum Item
{
    Ammo = 0,
    Health = 1,
    Timer = 2,
    Boost = 3,
    Fugas = 4,
    Shield = 5
}

public class UpgradeManager : MonoBehaviour {

    public static UpgradeManager Instance;

    public Dictionary<Item, ShopItem> Inventory;

    private void Awake()
    {
        UpgradeManager.Instance = this;
    }

    public void Init()
    {
        // Each `ShopItem` gets its item, a currency and an int ladder. All six `Item` values are
        // added, so the lookups below find every enum member. Timer is the one item priced in
        // crystals.
        Inventory = new Dictionary<Item, ShopItem>();
        Inventory[Item.Ammo] = new ShopItem(Item.Ammo, Currency.Coins, new int[] { 250, 375, 500, 750, 1000, 1250, 1500, 2000, 2500, 2500 });
        Inventory[Item.Health] = new ShopItem(Item.Health, Currency.Coins, new int[] { 375, 500, 750, 1000, 1250, 1500, 2000, 2500, 2500, 2500 });
        Inventory[Item.Timer] = new ShopItem(Item.Timer, Currency.Crystals, new int[] { 10, 20, 30, 40, 50, 60, 70, 80, 90, 100 });
        Inventory[Item.Boost] = new ShopItem(Item.Boost, Currency.Coins, new int[] { 500, 750, 1500, 2500 });
        Inventory[Item.Fugas] = new ShopItem(Item.Fugas, Currency.Coins, new int[] { 10000 });
        Inventory[Item.Shield] = new ShopItem(Item.Shield, Currency.Coins, new int[] { 15000 });
    }

    public int GetItemLevel(Item item)
    {
        // Throws if `Init` has not run, because `Inventory` is still null.
        return this.Inventory[item].ItemLevel;
    }

    public ShopItem GetShopItem(Item item)
    {
        return this.Inventory[item];
    }
}
