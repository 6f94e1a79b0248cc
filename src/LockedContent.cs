/// <summary>
/// Content opened by the player's level.
/// </summary>
public enum LockedContent
{
    Places_Winter,
    Places_Summer
}
