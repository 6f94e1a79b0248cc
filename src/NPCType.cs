/// <summary>
/// Kinds of traffic car. Normal comes first, so an NPCInfo left unset is a normal car.
/// </summary>
public enum NPCType
{
    Normal,
    Big,
    Bus,
    MoneyVan,
    PsychoVan,
    GasolineTruck,
    Train
}
