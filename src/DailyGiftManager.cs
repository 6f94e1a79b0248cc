using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Once a day, the first time the start menu shows, gives the daily gift of coins and opens the
/// DailyGift panel that shows it.
/// </summary>
public class DailyGiftManager : MonoBehaviour
{
    public static DailyGiftManager Instance;

    public int giftCoins;
    public Text giftText;

    void Awake()
    {
        Instance = this;
    }

    public void GiveDailyGift()
    {
        // The day is kept as DateTime.ToBinary text, as FirstOpenTime keeps its date.
        string today = DateTime.Today.ToBinary().ToString();
        if (Storage.Get(KeysStr.DailyGiftDate) == today)
            return;
        Storage.Set(KeysStr.DailyGiftDate, today);

        CoinsManager.Instance.Add(giftCoins, MoneySource.Present);
        giftText.text = giftCoins.ToString();
        MenuManager.Instance.GotoDailyGiftPanel();
    }
}
