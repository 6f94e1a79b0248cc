/*
 * Shows the duplicate marker object and writes the scrap money amount into UI text.
 */
using UnityEngine;
using UnityEngine.UI;

public class CItemDublicate : MonoBehaviour
{
    public GameObject duplicateObj;
    public Text moneyText;

    public void SetDuplicate(int scrapMoney)
    {
        duplicateObj.SetActive(true);
        moneyText.text = scrapMoney.ToString();
    }
}
