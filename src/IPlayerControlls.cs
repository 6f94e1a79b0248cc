/// <summary>
/// A steering scheme: Process gives the steering input each frame while enabled.
/// </summary>
public interface IPlayerControlls
{
    void Enable(float sensitivity);
    void Disable();
    float Process();
}
