/*
 * Drives the random car purchase button from two inputs: the coin balance, and how many cars are
 * still left to buy. The colour shows only whether the player can afford a car, interactable shows
 * only whether any cars remain, and a click buys only when both hold.
 */
using UnityEngine;
using UnityEngine.UI;

public class BuyRandomCarButtonManager : MonoBehaviour
{
    public Button buyRandomButton;
    public Image bgImage;
    public Color canBuyColor;
    public Color notBuyColor;

    private bool canAfford;
    private bool haveCarsToBuy;
    private bool canBuy;

    // Start is called before the first frame update
    private void Start()
    {
        SetButtonColors();
        CoinsManager.Instance.RegisterOnBalanceChange(OnBalanceChange);
        GarageManager.Instance.RegisterOnCarToBuyUpdate(OnRandomCarsCountUpdate);
    }

    public void OnBuyRandomCarClick()
    {
        if (canBuy)
        {
            GarageManager.Instance.BuyRandomCar();
        }
        else
        {
            MenuManager.Instance.ShowNoMoneyPopUp();
        }
    }

    /// <summary>
    /// Adds exactly the random car cost in coins and then buys, so the balance ends where it began;
    /// it does nothing when no cars remain.
    /// </summary>
    public void OnBuyAnywayClick()
    {
        if (!haveCarsToBuy) return;
        MenuManager.Instance.GoBack();
        CoinsManager.Instance.Add(GarageManager.Instance.randomCarCost, true);
        GarageManager.Instance.BuyRandomCar();
    }

    private void OnRandomCarsCountUpdate(int carToBuyCount)
    {
        Debug.Log("Cars to buy update:" + carToBuyCount);
        // Zero cars left disables the button outright, whatever the balance.
        haveCarsToBuy = carToBuyCount != 0;
        buyRandomButton.interactable = haveCarsToBuy;
        SetCanBuyBool();
    }

    private void SetCanBuyBool()
    {
        canBuy = canAfford && haveCarsToBuy;
    }

    private void OnBalanceChange(int coins)
    {
        Debug.Log("Coins update:" + coins);
        // Example: with a random car cost of 500, a balance of 500 can afford it and 499 cannot.
        canAfford = coins >= GarageManager.Instance.randomCarCost;
        SetCanBuyBool();
        SetButtonColors();
    }

    private void SetButtonColors()
    {
        Debug.LogFormat("CanAfford: {0}, haveCars: {1}",canAfford, haveCarsToBuy);
        bgImage.color = canAfford ? canBuyColor : notBuyColor;
    }
}
