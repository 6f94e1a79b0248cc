/// <summary>
/// Upgradable skills of one car; the name is part of the saved level key and the translation term.
/// </summary>
public enum CarSkillType
{
    Health,
    Rocket,
    Nitro
}
