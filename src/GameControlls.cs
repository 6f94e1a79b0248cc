/// <summary>
/// Steering schemes, one per IPlayerControlls component. A value is an index: into the components
/// on CarUserControl.controllsObject, in their order, and into the ButtonSettings dropdown.
/// </summary>
public enum GameControlls
{
    Arrow,
    Classic,
    Keyboard,
    Tilt,
    Wheel
}
