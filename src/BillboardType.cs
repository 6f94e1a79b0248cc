/// <summary>
/// Which material set a billboard draws from: GlobalSettings.billboardRoad, otherwise billboardTown.
/// </summary>
public enum BillboardType
{
    Road,
    Town
}
