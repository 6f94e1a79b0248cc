/*
 * While enabled, listens for coin balance changes and shows either the random-car buy offer or a
 * progress panel counting the coins still missing.
 */
using UnityEngine;
using UnityEngine.UI;

public class SpetialOffers : MonoBehaviour {

    public GameObject buyRandom;
    public GameObject buyRandomProgress;
    public Text buyRandomProgressText;

    void Start()
    {

    }

    void OnEnable() {
        CoinsManager.Instance.RegisterOnBalanceChange(onBalanceChange);   
    }

    void OnDisable() {
        CoinsManager.Instance.DeregisterOnBalanceChange(onBalanceChange);
    }

    void onBalanceChange(int coins) {
        GarageBuyRandom garageBuyRandom = GarageBuyRandom.Instance;
        bool canBuy = garageBuyRandom.CanBuyRandomCar();
        bool progress = !garageBuyRandom.CanAffordRandomCar() && garageBuyRandom.HaveCarsLeftToBuy();
        buyRandom.SetActive(canBuy);
        buyRandomProgress.SetActive(progress);
        // The progress panel shows only when cars remain but coins fall short; for example, a cost
        // of 500 with 320 coins displays 180.
        if (progress)
            buyRandomProgressText.text = (garageBuyRandom.randomCarCost - CoinsManager.Instance.GetCoinsCount()).ToString();
    }
}
