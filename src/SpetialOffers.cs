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
        // Registered on enable and removed on disable, so a hidden panel gets no callbacks. The
        // panel shows stale state until the balance next changes.
        CoinsManager.Instance.RegisterOnBalanceChange(onBalanceChange);   
    }

    void OnDisable() {
        CoinsManager.Instance.DeregisterOnBalanceChange(onBalanceChange);
    }

    void onBalanceChange(int coins) {
        GarageBuyRandom gbr = GarageBuyRandom.Instance;
        bool have = gbr.CanBuyRandomCar();
        // Progress shows only when cars remain but coins fall short. The text is the coins still
        // missing: cost 500 with 320 coins shows 180.
        bool progress = !gbr.CanAffordRandomCar() && gbr.HaveCarsLeftToBuy();
        bool haveNo = !gbr.HaveCarsLeftToBuy();
        buyRandom.SetActive(have);
        buyRandomProgress.SetActive(progress);
        if (progress)
            buyRandomProgressText.text = (gbr.randomCarCost - CoinsManager.Instance.GetCoinsCount()).ToString();
    }
}
