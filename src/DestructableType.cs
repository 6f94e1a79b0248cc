/// <summary>
/// Kinds of roadside destructable, each with its DestructableSettings in GlobalSettings. Unknown
/// has no settings. The other names follow the Crush tallies the settings count.
/// </summary>
public enum DestructableType
{
    Unknown,
    Table,
    Tree,
    Streetlight,
    Billboard
}
