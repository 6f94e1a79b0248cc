/// <summary>
/// Sound effects played through SoundManager.Play; each is a key of its clip dictionary.
/// </summary>
public enum Sounds
{
    button,
    buyItem,
    coin,
    bombBeep,
    carCollision,
    engineBreak,
    explosion,
    mineClick,
    thud,
    openContainer,
    useNitros,
    useRocket,
    PickUpHealth,
    PickUpLetter,
    PickUpNitros,
    PickUpRocket
}
