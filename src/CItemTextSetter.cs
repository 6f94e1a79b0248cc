/*
 * Replaces a UI text field's content with a given string.
 */
using UnityEngine;
using UnityEngine.UI;

public class CItemTextSetter : MonoBehaviour
{
    public Text amountText;

    public void SetText(string text)
    {
        amountText.text = text;
    }
}
