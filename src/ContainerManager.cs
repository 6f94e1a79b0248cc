/*
 * Holds the persisted container count, sells containers for coins one at a time or for crystals in
 * fixed packs, and opens them by spending one and handing off to ContainerContentManager. Each
 * purchase checks the paying currency's balance before spending it.
 */
using UnityEngine;
using Firebase.Analytics;

public class ContainerManager : CurrencyBase
{
    public static ContainerManager Instance;
    public int price;

    private void Awake()
    {
        Instance = this;
        Init(KeysInt.ContainerCount);
    }

    /// <summary>
    /// Unlike the base Add, this only changes the balance: it spawns no effect and plays no sound,
    /// whatever sound is passed.
    /// </summary>
    public override void Add(int amount = 1, bool sound = false)
    {
        ChangeBallace(amount);
    }

    public void BuyContiner()
    {
        if (CanBuyContainer())
        {
            CoinsManager.Instance.Spend(price);
            Add(1, false);
        }
    }

    public void BuyContainerPack02()
    {
        BuyContainerPack(200, 2);
    }

    public void BuyContainerPack05()
    {
        BuyContainerPack(500, 5);
    }

    public void BuyContainerPack12()
    {
        BuyContainerPack(1000, 12);
    }

    public void BuyContainerPack25()
    {
        BuyContainerPack(2000, 25);
    }

    public void BuyContainerPack52()
    {
        BuyContainerPack(4000, 52);
    }

    /// <summary>
    /// Prices are in crystals, e.g. BuyContainerPack12 spends 1000 crystals for 12 containers; if
    /// the balance is short nothing happens.
    /// </summary>
    private void BuyContainerPack(int contPrice, int contCount)
    {
        if (CrystalManager.Instance.CanAfford(contPrice))
        {
            FirebaseAnalytics.LogEvent("BuyContainerPack", FirebaseAnalytics.ParameterValue, contCount);
            CrystalManager.Instance.Spend(contPrice);
            Add(contCount, false);
        }
    }

    public bool CanBuyContainer()
    {
        return CoinsManager.Instance.CanAfford(price);
    }

    public void OpenContainer()
    {
        if (!CanAfford(1))
            return;
        Spend(1);
        ContainerContentManager.Instance.OpenContainer();
    }
}
