/*
 * Shows one of three random car purchase buttons: buy, progress, or none left. The progress text
 * gives how many coins are still missing. The choice is made again on enable and on every coin
 * balance change while enabled.
 */
using UnityEngine;
using UnityEngine.UI;

public class CarConditionalButton : ConditionalButtons
{
    public GameObject buyCar;
    public GameObject buyCarProgress;
    public GameObject buyCarNoLeft;
    
    public Text buyCarProgressText;

    private void Awake()
    {
        SetButtons(buyCar, buyCarProgress, buyCarNoLeft);
        // Order matters: buy is checked first, then progress, and the always-true fallback shows
        // "none left".
        SetConditions(canBuyCar, carsLeft, isNoLeft);
    }
    
    private bool canBuyCar()
    {
        return GarageBuyRandom.Instance.CanBuyRandomCar();
    }

    private bool carsLeft()
    {
        var res = GarageBuyRandom.Instance.HaveCarsLeftToBuy();
        if (res)
        {
            // Example: with a cost of 1000 and 600 coins the text reads "400"; it is written only
            // when this check is reached and returns true.
            buyCarProgressText.text = (GarageBuyRandom.Instance.randomCarCost - CoinsManager.Instance.GetCoinsCount()).ToString();
        }
        return res;
    }

    private bool isNoLeft()
    {
        return true;
    }
    
    private void onBalanceChange(int coins)
    {
        UpdateButtons();
    }
    protected override void OnEnable()
    {
        CoinsManager.Instance.RegisterOnBalanceChange(onBalanceChange);
        // Subscribing comes before the base refresh, so the first button choice is made with the
        // listener already in place.
        base.OnEnable();
    }

    private void OnDisable()
    {
        CoinsManager.Instance.DeregisterOnBalanceChange(onBalanceChange);
    }
}
