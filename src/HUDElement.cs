/// <summary>
/// Movable HUD elements. A value is the index into ButtonSettingsLoader.elementPositions, so the
/// order is that array's order.
/// </summary>
public enum HUDElement
{
    FireButton,
    BoostButton,
    DashBoard,
    WheelControll,
    LeftArrow,
    RightArrow
}
