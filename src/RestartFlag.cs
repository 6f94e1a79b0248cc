/// <summary>
/// What GameManager does after a scene reload. None comes first: the static flag holds it at
/// launch, when nothing should happen.
/// </summary>
public enum RestartFlag
{
    None,
    GoAtOnce,
    Container,
    Garage,
    Settings,
    Road,
    Home
}
