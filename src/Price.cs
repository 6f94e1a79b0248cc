using System;

/// <summary>
/// An amount in one currency.
/// </summary>
[Serializable]
public class Price
{
    public int amount;
    public Currency currency;
}
