/// <summary>
/// A price that can be shown, checked and paid, in coins or crystals as its Price says.
/// </summary>
public class PriceBase
{
    int amount;
    Currency currency;

    PriceBase(int amount, Currency currency)
    {
        this.amount = amount;
        this.currency = currency;
    }

    public static PriceBase Price(Price price)
    {
        return new PriceBase(price.amount, price.currency);
    }

    /// <summary>
    /// The balance is looked up when asked, so a price made before a scene load pays into the
    /// current managers.
    /// </summary>
    CurrencyBase Manager
    {
        get
        {
            if (currency == Currency.Coins)
                return CoinsManager.Instance;
            return CrystalManager.Instance;
        }
    }

    public int GetPrice()
    {
        return amount;
    }

    public bool CanAfford
    {
        get { return Manager.CanAfford(amount); }
    }

    /// <summary>
    /// Spends the amount without checking the balance; callers check CanAfford first.
    /// </summary>
    public void Pay()
    {
        Manager.Spend(amount);
    }

    public override string ToString()
    {
        return amount + " " + currency;
    }
}
