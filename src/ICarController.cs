/// <summary>
/// A car driven by a steering angle and a brake.
/// </summary>
public interface ICarController
{
    void Move(float angle, bool isBrake);
}
