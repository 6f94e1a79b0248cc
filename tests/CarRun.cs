// A run of the player's car in scene 1 as the game makes it: the garage's selected car (the "sedan":
// 30 health, 75 km/h cruise) at the start line on the world's road, started by the Play button.
// The road is left without traffic, so only what a test puts on it meets the car.
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

static class CarRun
{
    public static GameObject Host => CarCreator.Instance.gameObject;
    public static GameObject Car => CarCreator.Instance.car;
    public static T Part<T>() => Host.GetComponent<T>();
    public static float Speed => Car.GetComponent<CarControllerTest>().CurrentSpeed;

    /// <summary>Scene 1 on fresh prefs (unless again), set by setup first.</summary>
    public static void Start(Action setup = null, bool again = false)
    {
        if (!again) Play.Start();
        Input.SetAxis("Horizontal", 0);
        Input.SetAxis("Vertical", 0);
        Input.SetAcceleration(Vector3.zero);
        Input.SetTouches();
        setup?.Invoke();
        SceneManager.LoadScene(1);
        var road = GameObject.Find("RoadManager").GetComponent<RoadFillerParams>();
        road.blockFillMin = road.blockFillMax = 0;
        LaneStall.Instance.enabled = SideStall.Instance.enabled = false;
        EngineHost.Frame();
    }

    /// <summary>Start and Go, then a second at the cruise speed.</summary>
    public static void Driving(Action setup = null, bool again = false)
    {
        Start(setup, again);
        Play.Drive();
        EngineHost.Seconds(1);
    }

    public static GameObject Block(string name, Vector3 position, Vector3 size)
    {
        var go = new GameObject(name, typeof(BoxCollider));
        go.transform.position = position;
        go.GetComponent<BoxCollider>().size = size;
        return go;
    }
}
