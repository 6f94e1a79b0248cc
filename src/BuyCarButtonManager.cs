/*
 * Tints the crystal car purchase button by whether the player can afford it and routes clicks to
 * the purchase or to the no-crystals popup.
 */
using UnityEngine;
using UnityEngine.UI;

public class BuyCarButtonManager : MonoBehaviour
{
    public Button buyCarButton;
    public Image bgImage;
    public Color notBuyColor;
    private Color canBuyColor;
    private bool canAfford;
    // Start is called before the first frame update
    void Start()
    {
        // The inspector's starting colour is taken as the affordable colour, so only notBuyColor
        // needs setting in the inspector.
        canBuyColor = bgImage.color;
        CrystalManager.Instance.RegisterOnBalanceChange(OnBalanceChange);
    }

    public void OnBuyCarClick()
    {
        if (canAfford)
        {
            GarageManager.Instance.BuyCarForCrystals();
        }
        else
        {
            MenuManager.Instance.ShowNoCrystalsPopUp();
        }
    }

    private void OnBalanceChange(int crystals)
    {
        // The crystal count passed in is not used; affordability is asked again from
        // GarageManager.
        canAfford = GarageManager.Instance.canAffordCrystalCar();
        bgImage.color = canAfford ? canBuyColor : notBuyColor;
    }
}
