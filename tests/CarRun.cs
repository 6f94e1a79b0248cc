// A run of the player's car in scene 1 as the tests drive it: the car made by CarCreator from a car's
// data on a straight road, and what the run calls on in other areas made here when the scene lacks it.
using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;

static class CarRun
{
    public static GameObject Host => CarCreator.Instance.gameObject;
    public static GameObject Car => CarCreator.Instance.car;
    public static T Part<T>() => Host.GetComponent<T>();
    public static float Speed => Car.GetComponent<CarControllerTest>().CurrentSpeed;

    /// <summary>Scene 1 with the car created on a road from z = -40 to roadEnd; fresh prefs (unless again), set by setup first.</summary>
    public static void Start(float roadEnd = 1000, Action setup = null, bool again = false)
    {
        if (!again) Play.Start();
        Input.SetAxis("Horizontal", 0);
        Input.SetAxis("Vertical", 0);
        Input.SetAcceleration(Vector3.zero);
        Input.SetTouches();
        setup?.Invoke();
        SceneManager.LoadScene(1);
        Others();
        Block("Road", new Vector3(0, -0.5f, (roadEnd - 40) / 2), new Vector3(12, 1, roadEnd + 40)).tag = "Road";
        EngineHost.Frame();
        if (Car == null)
        {
            var data = ScriptableObject.CreateInstance<PlayerCarData>();
            data.id = "TestCar";
            data.car = Scenes.PlayerCarPrefab;
            data.decalMaterial = new Material(Shader.Find("Standard"));
            data.startHealthLevel = 10;
            data.maxHealthLevel = 10;
            data.maxRocketLevel = 5;
            data.maxNitroLevel = 5;
            data.cruiseSpeed = 90;
            var sizes = ScriptableObject.CreateInstance<PlayerCarSizeSettings>();
            sizes.damageCoeff = new[] { 1f, 1f, 1f };
            sizes.slowDownCoeff = new[] { 0.5f, 0.5f, 0.5f };
            var info = new PlayerCarInfo(data, 0, true, PriceBase.Price(new Price()), sizes);
            // CarCreator.CreateCar as GameManager calls it, past the garage's choice of car.
            typeof(CarCreator).GetMethod("Create", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(CarCreator.Instance, new object[] { info });
            // The rest of GameManager.InitGame for the car's area.
            CameraFollow.Instance.SetCarToFollow(Car.transform);
            ComboManager.Instance.Init();
        }
        EngineHost.Frame();
    }

    /// <summary>The run's start as GameManager.StartGame makes it, for the car's area (GotoPlayMenu shows the HUD).</summary>
    public static void Go()
    {
        DistanceManager.Instance.distanceTextMP.transform.parent.gameObject.SetActive(true);
        CoinsManager.Instance.OnGameStart();
        CarCreator.Instance.PlayerStartInit(null);
        DistanceManager.Instance.StartCount();
        ComboManager.Instance.OnGameStart();
    }

    /// <summary>Start and Go, then the car brought up to its cruise speed.</summary>
    public static void Driving(float roadEnd = 1000, Action setup = null, bool again = false)
    {
        Start(roadEnd, setup, again);
        Go();
        EngineHost.Seconds(1);
    }

    public static GameObject Block(string name, Vector3 position, Vector3 size)
    {
        var go = new GameObject(name, typeof(BoxCollider));
        go.transform.position = position;
        go.GetComponent<BoxCollider>().size = size;
        return go;
    }

    /// <summary>The singletons of other areas a run calls on, when the scene has none.</summary>
    static void Others()
    {
        Need<TallyEvents>(null);
        Need<QuestManager>(null);
        Need<SimpleTallyManager>(null);
        Need<CoinsManager>(c => c.pref = Scenes.Make("CoinFx"));
        Need<CrystalManager>(c => c.pref = Scenes.Make("CrystalFx"));
        Need<GlobalSettings>(g =>
        {
            g.explosionSettings = new ExplosionSettings { force = 500, radius = 6, radiusBig = 8, radiusCar = 6, upForce = 2 };
            g.gasolineExplosionSettings = new ExplosionSettings { force = 800, radius = 10, radiusBig = 12, radiusCar = 10, upForce = 3 };
            g.counterAnimateTime = 1;
        });
        if (ExplosionPool.Pool == null)
            Need<ExplosionPool>(p => p.explosionArr = new[] { Explosion(ExplosionType.Default), Explosion(ExplosionType.Gasoline) });
    }

    static GameObject Explosion(ExplosionType type)
    {
        var go = new GameObject("Explosion" + type, typeof(Explosion), typeof(ParticleSystem));
        go.GetComponent<Explosion>().explosionType = type;
        go.GetComponent<Explosion>().smoke = new GameObject("Smoke", typeof(ParticleSystem));
        go.GetComponent<Explosion>().smoke.transform.SetParent(go.transform);
        EngineHost.MakePrefab(go);
        return go;
    }

    static void Need<T>(Action<T> fill) where T : MonoBehaviour
    {
        var field = typeof(T).GetField("Instance", BindingFlags.Static | BindingFlags.Public);
        if (field != null && (UnityEngine.Object)field.GetValue(null) != null) return;
        var go = new GameObject(typeof(T).Name);
        go.SetActive(false);
        var part = go.AddComponent<T>();
        fill?.Invoke(part);
        go.SetActive(true);
    }
}
