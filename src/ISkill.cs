/// <summary>
/// A player skill bought with skill points; Coeff is its effect at the current level.
/// </summary>
public interface ISkill
{
    float Coeff { get; }
    int CurLevel { get; }
    int MaxLevel { get; }
    int Price { get; }
    bool CanBuy { get; }
    string Descr { get; }
    SkillUnits Units { get; }

    void UpgradeSkillLevel();
}
