using UnityEngine;

/// <summary>
/// Sits on GameManager.PlayerCar beside the player-car components. Makes the car of the run from a
/// car's data at this object's place and hands it to every ICarInit here; starts them all
/// (IPlayerStart) when the run begins.
/// </summary>
public class CarCreator : MonoBehaviour
{
    public static CarCreator Instance;

    [HideInInspector]
    public GameObject car;

    void Awake()
    {
        Instance = this;
    }

    /// <summary>
    /// The car selected in the garage.
    /// </summary>
    public void CreateCar()
    {
        Create(GarageCarData.Instance.GetSelectedCar());
    }

    /// <summary>
    /// Benchmark runs always use the first car, so their results compare from run to run.
    /// </summary>
    public void CreateTestCar(TestCase testCase)
    {
        Create(GarageCarData.Instance.GetCarInfo(0));
    }

    void Create(PlayerCarInfo carInfo)
    {
        car = Instantiate(carInfo.playPref, transform.position, transform.rotation);

        // Only this car drives the camera look-ahead and the engine sound; its cruise speed is the
        // car's own parameter.
        var controller = car.GetComponent<CarControllerTest>();
        controller.isPlayer = true;
        controller.SetCruiseSpeed(carInfo.carParams[CarParamType.CruiseSpeed].Value);

        foreach (ICarInit carInit in GetComponents<ICarInit>())
        {
            carInit.Init(car, carInfo);
        }
    }

    /// <summary>
    /// A test case without player controls leaves the driving to TestCarMove: no steering, and no bomb
    /// (nor its beep), which would blow up a car that has no rigidbody speed.
    /// </summary>
    public void PlayerStartInit(TestCase testCase)
    {
        foreach (IPlayerStart playerStart in GetComponents<IPlayerStart>())
        {
            if (testCase != null && !testCase.enablePlayerControls
                && (playerStart is CarUserControl || playerStart is BombTimer || playerStart is BombBeepEffect))
                continue;
            playerStart.OnPlayerStart();
        }
    }

    public Vector3 GetCarPosition()
    {
        return car.transform.position;
    }
}
