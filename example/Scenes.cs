// The game's scenes as the host builds them: each method creates the objects and components the
// scene holds, fills their inspector fields and makes the prefabs it uses. Art is left blank.
using System;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    public static void Register()
    {
        // Scene 0 is Loader and scene 1 is Main, as the method summaries below also say.
        EngineHost.RegisterScene(0, "Loader", Loader);
        EngineHost.RegisterScene(1, "Main", MainScene);
    }

    /// <summary>One object with its components, under a parent; the one helper every scene uses.</summary>
    public static GameObject Make(string name, Transform parent = null, params Type[] components)
    {
        // The new object gets every type in components added in the order given, so later
        // GetComponent calls on it find those instances.
        var go = new GameObject(name, components);
        // Passing false keeps the local position, rotation and scale as created, so a new child
        // sits at its parent's origin instead of at the world origin.
        if (parent != null) go.transform.SetParent(parent, false);
        return go;
    }

    static T Add<T>(string name, Transform parent = null) where T : Component
    {
        // Only T was added, so GetComponent returns that same new instance.
        return Make(name, parent, typeof(T)).GetComponent<T>();
    }

    static Button Button(string name, Transform parent, UnityEngine.Events.UnityAction onClick)
    {
        var button = Add<Button>(name, parent);
        button.onClick.AddListener(onClick);
        return button;
    }

    static GameObject Prefab(GameObject go)
    {
        EngineHost.MakePrefab(go);
        return go;
    }

    /// <summary>Scene 0: the progress bar, the comic, the consent dialog and the demo road.</summary>
    static void Loader()
    {
        var ui = Make("Canvas").transform;
        var comicController = Add<ComicController>("ComicController", ui);
        comicController.comic = Make("Comic", ui, typeof(Image));
        // Both buttons call methods of the controller made just above, which is why it is created
        // before them.
        comicController.showButton = Button("ShowComic", ui, comicController.ShowComic).gameObject;
        comicController.hideButton = Button("HideComic", ui, comicController.HideComic).gameObject;
        var loader = Add<GotoNextScene>("Loader", ui);
        loader.progressImage = Add<Image>("Progress", ui);
        loader.comicController = comicController;

        // One object carries both GDPR components, and GetComponent picks the menu; gdpr.comic is
        // then the same object the comic controller shows and hides.
        var gdpr = Make("GDPR", ui, typeof(GDPRMenu), typeof(GDPRConsentCollector)).GetComponent<GDPRMenu>();
        gdpr.comic = comicController.comic;
        gdpr.gdprMenu = Make("GDPRPanel", ui);
        Button("Agree", gdpr.gdprMenu.transform, gdpr.OnAgreeClick);
        Button("Disagree", gdpr.gdprMenu.transform, gdpr.OnDisagreeClick);
        // The panel is deactivated after its buttons are made inside it, so the Agree and Disagree
        // buttons start hidden with it.
        gdpr.gdprMenu.SetActive(false);

        var segment = Prefab(Make("DemoRoad", null, typeof(BoxCollider)));
        segment.GetComponent<BoxCollider>().size = new Vector3(10, 1, 40);
        // With size 40 and centre z 20, the box spans z 0 to 40 from the segment's origin; with
        // height 1 and centre y -0.5, its top face lies at y 0.
        segment.GetComponent<BoxCollider>().center = new Vector3(0, -0.5f, 20);
        var next = Make("NextPos", segment.transform, typeof(BoxCollider));
        next.tag = "NextTrigger";
        // The trigger sits at the far end, z 40, and is a 10 by 20 wall only 1 deep, tagged
        // NextTrigger.
        next.transform.localPosition = new Vector3(0, 0, 40);
        next.GetComponent<BoxCollider>().isTrigger = true;
        next.GetComponent<BoxCollider>().size = new Vector3(10, 20, 1);

        var road = Make("LoadRoadManager", null, typeof(LoadRoadCreator), typeof(LoadRoadManager));
        road.GetComponent<LoadRoadCreator>().roadPrefs = new[] { segment };
        var car = Add<LoadCar>("DemoCar");
        car.speed = 20;
        // The car starts disabled with speed 20, and the road manager holds its object as demoCar.
        car.enabled = false;
        road.GetComponent<LoadRoadManager>().demoCar = car.gameObject;

        var camera = Make("Main Camera", null, typeof(Camera), typeof(LoadCameraFollow),
            typeof(LoadCameraTrigger), typeof(BoxCollider), typeof(Rigidbody));
        camera.tag = "MainCamera";
        camera.transform.position = new Vector3(0, 5, -10);
        // In Unity, trigger events need a Rigidbody on one of the two objects; kinematic and
        // gravity off keep physics from moving the camera.
        camera.GetComponent<BoxCollider>().isTrigger = true;
        camera.GetComponent<Rigidbody>().isKinematic = true;
        camera.GetComponent<Rigidbody>().useGravity = false;
    }
}
