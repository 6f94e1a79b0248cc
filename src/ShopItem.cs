/*
 * A purchasable upgrade whose level is saved under a key built from the item and whose price list
 * holds one cost per level, so the list length is the maximum level. Buy checks the level and the
 * funds with the coin or crystal manager, spends the cost, raises the level, saves it and logs a
 * Firebase Analytics event.
 */
using Firebase.Analytics;
using UnityEngine;

public class ShopItem {
	int[] price;
	string levelId;
	CurrencyBase currencyManager;

	public ShopItem (Item item, Currency currency, params int[] price) {
		Item = item;
		Currency = currency;
		this.price = price;
		levelId = item.ToString() + "_level";
		MaxLevel = price.Length;
		LoadData();

		if(currency == Currency.Coins) {
			currencyManager = CoinsManager.Instance;
		} else {
			currencyManager = CrystalManager.Instance;
		}
	}

	public int Cost {
		get {
			// With prices {100, 250}, level 0 costs 100, level 1 costs 250, and level 2 is the
			// maximum and costs 0.
			return IsMaxLevel ? 0 : price[ItemLevel];
		}
	}

	public bool canAfford () {
		return currencyManager.CanAfford(Cost);
	}

	public bool CanBuy {
		get {
			return !IsMaxLevel && canAfford();
		}
	}

	public bool HaveItem {
		get {
			return ItemLevel > 0;
		}
	}

	public int ItemLevel {
		get; private set;
	}
	public int MaxLevel {
		get; private set;
	}
	public bool IsMaxLevel {
		get {
			return ItemLevel >= MaxLevel;
		}
	}

	public Currency Currency {
		get; private set;
	}

	public Item Item {
		get; private set;
	}

	public bool Buy () {
		if(!CanBuy) {
			return false;
		}

		currencyManager.Spend(Cost);
		ItemLevel++;

		SaveData();
		FirebaseAnalytics.LogEvent (
			"BuyShopItem",
			new Parameter [] {
				new Parameter(FirebaseAnalytics.ParameterItemId, Item.ToString()),
				new Parameter(FirebaseAnalytics.ParameterLevel, ItemLevel)
			}
		);

		return true;
	}

	void LoadData () {
		int level = Storage.GetByKey(levelId, 0);
		// The stored level is clamped to the range 0 to MaxLevel.
		level = level < 0 ? 0 : level;
		level = level > MaxLevel ? MaxLevel : level;
		ItemLevel = level;
	}

	void SaveData () {
		Storage.SetByKey(levelId, ItemLevel);
	}

}
