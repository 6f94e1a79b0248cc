// Scene 1, the main scene of GameManager: each area of the game adds its objects in its own file.
using UnityEngine;

public static partial class Scenes
{
    static void MainScene()
    {
        Services();
        Progression();   // the letters the world's pick-up boxes show
        World();
        PlayerCarPrefab = CarPrefab();   // the car the garage's cars name
        Garage();
        Car();
        Menus();
        WorldOverlay();   // after GameManager, whose Start sets the test mode the overlay reads
    }

    static partial void Services();
    static partial void World();
    static partial void Progression();
    static partial void Garage();
    static partial void Car();
}
