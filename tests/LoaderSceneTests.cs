/*
 * Drives the loader scene from fresh or reused prefs. The first launch asks for consent, shows the
 * comic and saves that it was shown. Meanwhile the loading bar fills and a demo car drives a road
 * that is laid one segment at a time. Scene 1 is entered only after the comic is hidden.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class LoaderSceneTests
{
    [Fact]
    public void FirstStartShowsComicFillsProgressAndScrollsRoad()
    {
        Play.Start();
        EngineHost.Seconds(3);
        PointerHost.Click(GameObject.Find("Agree"));   // the consent dialog of the first launch
        EngineHost.Seconds(2);

        Assert.True(GameObject.Find("Comic").activeSelf);
        Assert.True(Storage.Get(KeysBool.ShowedComic));
        Assert.True(GameObject.Find("Progress").GetComponent<Image>().fillAmount > 0);
        // After five seconds, the demo car is past z 90.
        Assert.True(GameObject.Find("DemoCar").transform.position.z > 90);
        // The camera passed the second segment's trigger, so a third segment was laid.
        Assert.Equal(3, GameObject.Find("RoadRoot").transform.childCount);
    }

    [Fact]
    public void ComicShowsOnFirstLaunchOnly()
    {
        string prefs = Play.Start();
        EngineHost.Frame();
        // The second start, on the first start's prefs, finds ShowedComic saved, so only the
        // button that reopens the comic is shown.
        Play.Start(prefs);
        EngineHost.Frame();

        Assert.Null(GameObject.Find("Comic"));
        Assert.True(GameObject.Find("ShowComic").activeSelf);
    }

    [Fact]
    public void MainSceneWaitsUntilTheComicIsClosed()
    {
        Play.Start();
        EngineHost.Seconds(3);
        PointerHost.Click(GameObject.Find("Agree"));
        EngineHost.Seconds(2);
        float progress = GameObject.Find("Progress").GetComponent<Image>().fillAmount;
        // The bar stops short of full while the comic is open, and scene 0 stays active.
        Assert.InRange(progress, 0.01f, 0.96f);
        Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);

        GameObject.Find("ComicController").GetComponent<ComicController>().HideComic();
        EngineHost.Seconds(1);
        Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
        Assert.Null(GameObject.Find("Progress"));
    }
}
