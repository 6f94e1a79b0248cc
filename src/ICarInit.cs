using UnityEngine;

/// <summary>
/// A player car component set up with the car it belongs to and that car's data.
/// </summary>
public interface ICarInit
{
    void Init(GameObject car, PlayerCarInfo carInfo);
}
