/*
 * Fills one store entry's texts and routes its button click to ShopManager with the entry's id.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShopItemUI : MonoBehaviour {

	public Text titleText;
	public Text priceText;
	public Text nominalText;
	public Text bonusText;
	public Text valueText;

	string id;

	public void SetData (string id, string title, string usd_price, int nominalPrice, int bonusPrice) {
		titleText.text = title;
		// The "+0" format adds a sign, so 50 shows as "+50".
		bonusText.text = bonusPrice.ToString("+0");
		nominalText.text = nominalPrice.ToString();
		priceText.text = usd_price;
		valueText.text = (nominalPrice + bonusPrice).ToString();
		this.id = id;
		// A zero bonus hides the bonus text.
		if(bonusPrice == 0) {
			bonusText.gameObject.SetActive(false);
		}

		GetComponent<Button>().onClick.AddListener(onClick);
	}

	void onClick () {
		ShopManager.Instance.BuyShopItem(id);
	}

}
