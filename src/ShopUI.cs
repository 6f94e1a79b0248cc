/*
 * Fills the shop panel once, after store data is present. `gotData` is static and set by the store
 * callback. `isInitialised` is per instance and stops packs from being instantiated twice.
 * `InitShop` is tried both on enable and when data arrives, so whichever comes last does the work.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShopUI : MonoBehaviour
{
    public static ShopUI Instance;

    public Transform moneyContentRoot;
	public GameObject packItemPref;
    public GameObject noAdsGameObject;
    public Text noAdsPrice;

    public GameObject thankYouPanel;

    private bool isInitialised = false;

    private void Awake()
    {
        Instance = this;
    }

    private void OnEnable()
    {
        // The thank-you panel is hidden each time the shop opens, so only a purchase made while it
        // is open shows it.
        thankYouPanel.SetActive(false);
        InitShop();
    }

    public void ShowThankYouPanel()
    {
        thankYouPanel.SetActive(true);
    }

    /// <summary>
    /// Static, so a shop panel created after the data arrived still sees it.
    /// </summary>
    private static bool gotData = false;
    public void GotData()
    {
        gotData = true;
        // A panel already open fills now; a closed one fills in its OnEnable.
        if (isActiveAndEnabled) InitShop();
    }

    public void InitShop()
    {
        // Both guards are needed: one blocks a second fill, the other blocks a fill before prices
        // are known.
        if (isInitialised) return;
        if (!gotData) return;

        noAdsGameObject.SetActive(true);

        InitMoneyPanel();
        InitUpgradePanel();

        isInitialised = true;
    }

    private void InitMoneyPanel()
    {
        Debug.Log("Init MoneyPanel");
        // Makes one prefab instance under `moneyContentRoot` for each pack, filled with the
        // store's price for that pack's id. The prefab must carry `ShopItemUI`.
        foreach (var pack in ShopManager.Instance.allPacks)
        {
            var packObject = Instantiate(packItemPref, moneyContentRoot);
            var item = packObject.GetComponent<ShopItemUI>();
            string price = ShopManager.Instance.GetPrice(pack.ID);
            item.SetData(pack.ID, pack.Name, price, pack.BaseCrystals, pack.BonusCrystals);
        }

        Debug.Log("Init NoAds");
        noAdsPrice.text = ShopManager.Instance.GetPrice(ShopManager.Instance.noAds.ID);
    }

    private void InitUpgradePanel()
    {
    }
}
