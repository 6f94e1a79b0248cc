/*
 * Offers a rewarded ad for crystals or for coins. Crystals come first with probability 1 minus
 * coinsButtonProb, coins otherwise. Neither is shown when ads or presents are unavailable, in
 * which case every button is hidden. It also grants a 300 coin present and records the game index
 * at which it was given.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class PrezentConditionalButton : ConditionalButtons
{
    public int showPresentEvery;
    [Range(0f, 1f)]
    public float coinsButtonProb;
    public GameObject present;
    public GameObject crystalsAd;
    public GameObject coinsAd;
    public GameObject playNGames;

    public Text playNGamesText;

    private bool canShowAdForMoney;


    void Awake()
    {
        canShowAdForMoney = true;
        // Only the two ad buttons are wired into the choice.
        SetButtons(crystalsAd, coinsAd);
        SetConditions(isCrystal, isCoin);
    }

    public void GetPresent()
    {
        GameManager.Instance.canGivePresent = false;
        CoinsManager.Instance.Add(amount: 300, source: MoneySource.Present);
        // Storing the index stops a second present in the same game; isPresent compares against
        // it.
        Storage.Set(KeysInt.LastPresentIndex, GameIndex());
        UpdateButtons();
    }

    public void WathAdForCoins()
    {
        // The flag is cleared before the ad so the refresh hides both ad buttons and blocks a
        // repeat request.
        canShowAdForMoney = false;
        UpdateButtons();
        AdManager.Instance.ShowVideoForMoney(RewardType.Coins, 300);
    }
    public void WatchAdForCrystals()
    {
        canShowAdForMoney = false;
        UpdateButtons();
        AdManager.Instance.ShowVideoForMoney(RewardType.Crystals, 15);
    }

    private bool isPresent()
    {
        var gameIndex = GameIndex();
        // True when the game index is a multiple of showPresentEvery, presents are allowed, and no
        // present was recorded at this index.
        return (gameIndex % showPresentEvery == 0 && GameManager.Instance.canGivePresent
            && gameIndex!=Storage.Get(KeysInt.LastPresentIndex, -1));
    }

    private bool isCrystal()
    {
        // The random draw runs on every refresh, so the offered ad can change between refreshes.
        return isAd() && UnityEngine.Random.Range(0f, 1f) >= coinsButtonProb;
    }

    private bool isCoin()
    {
        return isAd();
    }


    private bool isAd()
    {
        return canShowAdForMoney && GameManager.Instance.canGivePresent
            && AdManager.Instance.CanShowRewardedAd();
    }

    private bool isProgress()
    {
        // Example: every 5 games and a game index of 3 gives 2, and the text reads "PLAY 2 TIMES
        // TO".
        var pressentIn = showPresentEvery - GameIndex() % showPresentEvery;
        playNGamesText.text = $"PLAY {pressentIn} TIME{(pressentIn !=1 ? "S" : String.Empty)} TO";
        return true;
    }

    private static int GameIndex()
    {
        // The stored index is decremented, so an unset key gives -1.
        return Storage.Get(KeysInt.GameIndex, 0)-1;
    }

    

}
