/*
 * Connects the shop screen to in-app purchasing. `Awake` builds the product and pack lists. It
 * creates the static store listener only once, however many times the scene loads, and gives it
 * `shopUI.GotData` as the callback for when store data arrives. `Start` fills the shop at once if
 * the store was already initialised. Purchases and price lookups go to the listener.
 * `Convert2Coins` swaps crystals for coins only when the player can afford it.
 */
using Firebase.Analytics;
using UnityEngine;

public class ShopManager : MonoBehaviour
{
    public static ShopManager Instance;
    /// <summary>
    /// Static, so it outlives this component and the null check in `Awake` builds it only once.
    /// </summary>
    private static IAPStoreListener m_Singleton;
    public IAProduct[] allProducts;
    public IAPack[] allPacks;

    public IAPNoAds noAds;

    private void Awake()
    {
        Instance = this;

        var def = new IAPDefine();
        allProducts = def.AllProducts();
        allPacks = def.AllPacks();
        noAds = def.noAds;

        if (m_Singleton == null)
        {
            m_Singleton = new IAPStoreListener(allProducts, shopUI.GotData);
            m_Singleton.InitializeIAP();
        }
    }

    private void Start()
    {
        // Covers a later scene load: the listener already holds data, so its callback will not
        // fire again.
        if (m_Singleton.isInitialised)
            shopUI.InitShop();
    }

    public ShopUI shopUI;
    public void ShowThankYouPanel()
    {
        shopUI.ShowThankYouPanel();

        // Grants the reward car unless it is already owned, so a repeat purchase does not register
        // it twice.
        var reward = "braketodie.zegato_money";
        PlayerCarInfo yugo = GarageCarData.Instance.GetCarInfo(reward);
        if (yugo.isOwned)
        {
            Debug.Log("Already have reward car");
        }
        else
        {
            GarageCarData.Instance.RegisterCarPurchase(yugo);
        }
    }

    public void ConvertCrystalsToCoins10()
    {
        // 10 crystals buy 125 coins. The 100-crystal option below buys 2000 coins, a better rate
        // per crystal.
        Convert2Coins(125, 10);
    }

    public void ConvertCrystalsToCoins100()
    {
        Convert2Coins(2000, 100);
    }

    public void RestoreTransactions()
    {
    }

    private static void Convert2Coins(int coins, int crystals)
    {
        // When the balance is too small nothing happens. No crystals are spent and nothing is
        // logged.
        if (CrystalManager.Instance.CanAfford(crystals))
        {
            CrystalManager.Instance.Spend(crystals);
            CoinsManager.Instance.Add(coins, MoneySource.Conversion);

            FirebaseAnalytics.LogEvent("ConvertToCoins", new Parameter("crystalCost", (long)crystals));
        }
    }

    public string GetPrice(string id)
    {
        return m_Singleton.GetPrice(id);
    }

    public void BuyShopItem(string id)
    {
        m_Singleton.BuyItem(id);
    }

    public void BuyNoAds()
    {
        BuyShopItem(noAds.ID);
    }
}
