/*
 * Binds one upgrade button to its `ShopItem`. It shows the cost, or hides it at max level, and
 * lights one child image per level owned. A click tries to buy and redraws only if `Buy` reports
 * success.
 */
using UnityEngine;
using UnityEngine.UI;

public class UpgradeItemUI : MonoBehaviour {

    public Item item;

    public GameObject price;
    public Transform itemCount;

    private Text priceText;
    private ShopItem shopItem;

    void Start ()
    {
        // Needs `UpgradeManager.Init` to have filled the inventory before this `Start` runs.
        shopItem = UpgradeManager.Instance.GetShopItem(this.item);
        priceText = price.GetComponent<Text>();

        var btn = GetComponent<Button>();
        btn.onClick.AddListener(BuyClick);
        UpdateInfo();
	}
	
    private void UpdateInfo()
    {
        if (shopItem.IsMaxLevel)
        {
            price.SetActive(false);
        }
        else
        {
            priceText.text = shopItem.Cost.ToString();
        }
        SetItemLevel(shopItem.ItemLevel);
    }

    private void BuyClick()
    {
        if (shopItem.Buy())
        {
            UpdateInfo();
        }
    }

    private void SetItemLevel(int level)
    {
        // `itemCount` needs at least as many children as the item's level. Markers already lit are
        // not reset here.
        for (int i = 0; i < level; i++)
        {
            itemCount.GetChild(i).GetComponent<Image>().color = Color.white;
        }
    }

}
