/// <summary>
/// Fixed parameters of a car shown in the garage; the name is also the translation term
/// ("Accelecation" as spelled there).
/// </summary>
public enum CarParamType
{
    CruiseSpeed,
    Accelecation,
    Mass
}
