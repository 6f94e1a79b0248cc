/// <summary>
/// Damage level of the player's car. A value is the index of the health tier DamageSystem found
/// (highest health first) and the index into damageColors.
/// </summary>
public enum DamageState
{
    No,
    Minor,
    Severe,
    Broken,
    Destroyed
}
