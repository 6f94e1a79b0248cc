/// <summary>
/// An upgradable skill of one car, bought with coins.
/// </summary>
public interface ICarSkill
{
    int Value { get; }
    int MinValue { get; }
    int Level { get; }
    int MaxLevel { get; }
    int UpgradePrice { get; }
    bool CanUpgrade { get; }
    bool CanAfford { get; }
    string Descr { get; }

    void Upgrade();
}
