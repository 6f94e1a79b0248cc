/// <summary>
/// A player car component told when the run starts.
/// </summary>
public interface IPlayerStart
{
    void OnPlayerStart();
}
