using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The price label of a buy button.
/// </summary>
public class SetPrice : MonoBehaviour
{
    public Text priceText;

    public void Set(int price)
    {
        priceText.text = price.ToString();
    }
}
