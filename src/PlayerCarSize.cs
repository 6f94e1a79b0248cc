/// <summary>
/// Size class of a player car. A value is the index into PlayerCarSizeSettings' coefficient arrays,
/// which hold one entry per value.
/// </summary>
public enum PlayerCarSize
{
    Small,
    Medium,
    Big
}
