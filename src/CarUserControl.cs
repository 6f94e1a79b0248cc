/*
 * Feeds steering input into the car controller on each physics step. Init caches the controller
 * and lane control, subscribes to the bomb's explode event, and picks an input scheme from stored
 * settings. SelectControlls takes one of the IPlayerControlls components on controllsObject by
 * index and stores its Process as MoveProcess. FixedUpdate passes that value through
 * LaneControll.StearingAngle into Move. Awake sets MoveProcess to DoNothing so steering is zero
 * until a scheme is chosen.
 */
using UnityEngine;

public class CarUserControl : MonoBehaviour, ICarInit, IPlayerStart
{   
    CarControllerTest controller;
    LaneControll laneControll;
    RocketFire rocketFire;

    System.Func<float> MoveProcess;

    CarFiniteBoost carBoost;
    HoldBoost holdBoost;
    DriveStartMover driveStartMover;

    IPlayerControlls curControls;

    float tiltSensitivity;

    public GameObject controllsObject;

    private void Awake()
    {        
        MoveProcess = DoNothing;        
    }

    public void Init(GameObject car, PlayerCarInfo carInfo)
    {
        controller = car.GetComponent<CarControllerTest>();
        laneControll = car.GetComponent<LaneControll>();

        var bombTimer = GetComponent<BombTimer>();
        bombTimer.OnExplode += DisableControlls;

        LoadContolls();
    }

    internal void LoadContolls()
    {        
        SelectControlls(Storage.Get(KeysInt.ControllType), GetSesitivity());
    }

    float GetSesitivity()
    {
        // The stored default 50 maps to 1.0, and a stored 100 maps to 2.0.
        return Storage.Get(KeysInt.ControllSensitivity, 50) / 50f;
    }


    /// <summary>
    /// Отключает контролинг, если включен и включает требуемый.
    /// </summary>
    public void SelectControlls(int controllSetting, float sensitivity)
    {
        if (curControls != null)
            curControls.Disable();
        var controllsArr = controllsObject.GetComponents<IPlayerControlls>();
        
        // The setting indexes the GetComponents order, so it must be below the number of
        // IPlayerControlls components on controllsObject.
        curControls = controllsArr[controllSetting];
        curControls.Enable(sensitivity);

        MoveProcess = curControls.Process;
    }

    void DisableControlls()
    {
        curControls.Disable();
    }

    public void OnPlayerStart()
    {
        SwitchToManualControl();
    }

    private void SwitchToManualControl()
    {
        controller.enabled = true;
        enabled = true;
    }

    public void SwithToNoContols()
    {
        // Disabling the component stops FixedUpdate, so the Move below is the last input sent
        // until the component is enabled again.
        enabled = false;
        MoveProcess = DoNothing;
        controller.Move(0, 0, 1, 1);
    }

    float DoNothing()
    {
        return 0;
    }

    void MoveForward()
    {
        controller.Move(0, 1, 0, 0);
    }

    private void FixedUpdate()
    {
        controller.Move(laneControll.StearingAngle(MoveProcess()), 1, 1, 0);
    }



}
