/*
 * Drives the built game end to end through simulated presses and simulated time. Launch starts
 * from fresh prefs, agrees to consent, closes the comic and waits until scene 1 is loaded, and the
 * later helpers assume that order. StartRun leaves the daily gift and starts driving, and Crash
 * deals overwhelming damage. Each test then checks the menu MenuManager reports, together with
 * saved counters.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>The whole program, from the loader to the main scene and its menus, as a player drives it.</summary>
public class GameTests
{
    static void Click(string name)
    {
        // When several active objects share a name, the last one in ActiveObjects is pressed. One
        // frame then runs so that the press's effects are visible to the next assertion.
        PointerHost.Click(EngineHost.ActiveObjects.Last(o => o.name == name));
        EngineHost.Frame();
    }

    static GameMenu Menu => MenuManager.Instance.CurrentMenu;

    /// <summary>First launch: the comic and the consent dialog, then the main scene's start menu.</summary>
    static void Launch(int experience = 0)
    {
        Play.Start();
        // Experience is written before the three seconds in which the main scene loads, so a test
        // can start a set distance from a level-up, as the container test does with 499.
        Storage.Set(KeysInt.Experience, experience);
        EngineHost.Seconds(3);
        Click("Agree");
        Click("HideComic");
        EngineHost.Seconds(3);
    }

    static void StartRun()
    {
        Click("Back");
        Play.Drive();
    }

    static void Crash()
    {
        // Single throws unless exactly one DamageSystem exists. 1e6f is far above the health
        // values the garage shows (30, 40), so the car is destroyed at once.
        Object.FindObjectsOfType<DamageSystem>().Single().OnCarCollision(1e6f);
        EngineHost.Seconds(12);
    }

    [Fact]
    public void StartUpBuildsTheWorldAndShowsTheStartMenuWithTheDailyGift()
    {
        Launch();
        Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
        Assert.Equal(GameMenu.DailyGift, Menu);
        Assert.True(RoadManager.Instance.LastRoad() != null);
        Click("Back");
        Assert.Equal(GameMenu.Start, Menu);
        Assert.True(CarCreator.Instance.car != null);
    }

    [Fact]
    public void ARunDrivesUntilTheCrashThenTheScoreScreenRestartsIt()
    {
        Launch();
        StartRun();
        float start = CarCreator.Instance.car.transform.position.z;
        EngineHost.Seconds(5);
        Assert.Equal(GameMenu.HUD, Menu);
        Assert.True(CarCreator.Instance.car.transform.position.z > start + 50);

        Crash();
        Assert.True(MenuManager.Instance.losePanel_v2.activeSelf);
        while (Menu != GameMenu.Lose_v2) Click("Close");
        Click("Restart");
        EngineHost.Seconds(6);
        Assert.Equal(GameMenu.HUD, Menu);
        // GameIndex counts runs, so the restart after the first crash makes it 2.
        Assert.True(Storage.Get(KeysInt.GameIndex) == 2);
    }

    [Fact]
    public void PauseStopsTimeAndTheBackKeyResumes()
    {
        Launch();
        StartRun();
        Click("Pause");
        Assert.Equal(GameMenu.PausePopUp, Menu);
        Assert.Equal(0, Time.timeScale);
        // The key is held for one frame and released in the next, so the back action fires once.
        Input.SetKey(KeyCode.Escape, true);
        EngineHost.Frame();
        Input.SetKey(KeyCode.Escape, false);
        EngineHost.Frame();
        Assert.Equal(GameMenu.HUD, Menu);
        Assert.Equal(1, Time.timeScale);
    }

    [Theory]
    [InlineData("Home", GameMenu.Start)]
    [InlineData("GarageFromScore", GameMenu.GarageUpgrade)]
    [InlineData("RoadFromScore", GameMenu.PlacesPanel)]
    public void EachWayFromTheScoreScreenLandsWhereItSays(string button, GameMenu lands)
    {
        Launch();
        StartRun();
        Crash();
        while (Menu != GameMenu.Lose_v2) Click(Menu == GameMenu.RateUs ? "Later" : "Close");
        ContainerManager.Instance.Add(2, false);
        Click(button);
        EngineHost.Seconds(3);
        Assert.Equal(lands, Menu);
    }

    [Fact]
    public void AContainerOpensFromTheLevelRewardPopUpAndTheNextRunDrives()
    {
        Launch(499);   // a point short of level 2, whose reward is a container
        StartRun();
        Crash();
        EngineHost.Seconds(2);   // the level bar fills to level 2
        Assert.Equal(GameMenu.GotLevelRewardBig, Menu);
        Click("ContainerFromScore");
        EngineHost.Seconds(3);
        Assert.Equal(GameMenu.BuyContainer, Menu);
        // Back leaves the container menu, and the drive that follows must still move the car over
        // 30 units in 3 seconds.
        Click("Back");
        Play.Drive();
        float start = CarCreator.Instance.car.transform.position.z;
        EngineHost.Seconds(3);
        Assert.Equal(GameMenu.HUD, Menu);
        Assert.True(CarCreator.Instance.car.transform.position.z > start + 30);
    }

    [Fact]
    public void TheBackKeyOnTheStartMenuAsksAndTheExitPopUpQuits()
    {
        Launch();
        Click("Back");
        Input.SetKey(KeyCode.Escape, true);
        EngineHost.Frame();
        Input.SetKey(KeyCode.Escape, false);
        // No frame runs after the release, so the pop-up comes from the key-down frame.
        Assert.Equal(GameMenu.ExitPopUp, Menu);
        Click("Exit");
        Assert.True(Application.quitRequested);
    }
}
