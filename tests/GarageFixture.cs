// Scene 1 with the garage area's objects, and stand-ins for what other areas put in that scene
// (menus, cameras, sounds, ads, places and bundles, levels, the game manager), each made only when
// the scene has none; then the garage part of GameManager.InitGame.
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

static class GarageFixture
{
    /// <summary>Scene 1 on these prefs (fresh when null), with the garage set up; returns the prefs file.</summary>
    public static string Open(string prefs = null)
    {
        prefs = Play.Start(prefs);
        SceneManager.LoadScene(1);
        Others();
        Init();
        EngineHost.Frame();
        return prefs;
    }

    /// <summary>After GameManager.RestartScene: frames until scene 1 is built again, then set up as Open does.</summary>
    public static void Reloaded()
    {
        var before = GarageCarData.Instance;
        for (int i = 0; i < 200 && GarageCarData.Instance == before; i++) EngineHost.Frame();
        Others();
        Init();
        EngineHost.Frame();
    }

    /// <summary>The garage part of GameManager.InitGame, in its order.</summary>
    public static void Init()
    {
        UpgradeManager.Instance.Init();
        CarCustomManager.Instance.Init();
        GarageCarData.Instance.Init();
    }

    public static GameObject Find(string name) => GameObject.Find(name);

    public static T Get<T>(string name) where T : Component => GameObject.Find(name).GetComponent<T>();

    public static string Text(string name) => Get<Text>(name).text;

    public static void Click(string name)
    {
        UnityEngine.EventSystems.PointerHost.Click(GameObject.Find(name));
        EngineHost.Frame();
    }

    /// <summary>Balances as a prior session left them (the managers read them on Awake).</summary>
    public static void Balance(int coins, int crystals, int containers = 0)
    {
        Storage.Set(KeysInt.CoinsCount, coins);
        Storage.Set(KeysInt.CrystalCount, crystals);
        Storage.Set(KeysInt.ContainerCount, containers);
    }

    /// <summary>What the other areas put in scene 1, where this worktree's scene lacks it.</summary>
    public static void Others()
    {
        if (SoundManager.Instance == null)
        {
            var go = Inactive("SoundManager", typeof(AudioSource), typeof(AudioSource), typeof(SoundManager));
            var clips = (EnumSoundDictionary)typeof(SoundManager)
                .GetField("soundsDictStore", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(go.GetComponent<SoundManager>());
            foreach (Sounds s in System.Enum.GetValues(typeof(Sounds))) clips.dictionary[s] = AudioClip.Create(s.ToString(), 1, 1, 1000, false);
            go.GetComponent<SoundManager>().enabled = false;   // its Start wants the music player
            go.SetActive(true);
        }
        if (AdManager.Instance == null) new GameObject("Ads", typeof(AdmobAd), typeof(AdManager));
        if (CameraSelector2.Instance == null)
        {
            var go = Inactive("CameraSelector", typeof(CameraSelector2), typeof(GarageAccelMotion));
            var cameras = go.GetComponent<CameraSelector2>();
            cameras.mainCamera = new GameObject("Main Camera", typeof(Camera));
            cameras.garageCamera = new GameObject("GarageCamera", typeof(Camera));
            cameras.buyRandomCamera = new GameObject("BuyRandomCamera", typeof(Camera));
            cameras.startCameraOffset = cameras.topdownCameraOffset = cameras.thirdCameraOffset = new CameraOffset();
            var motion = go.GetComponent<GarageAccelMotion>();
            motion.garageCamera = cameras.garageCamera.transform;
            motion.moveSpeed = 2;
            cameras.enabled = false;   // its Start wants the camera follower
            go.SetActive(true);
        }
        if (AssetBundleLoader.Instance == null)
        {
            AssetBundle.ResetAll();
            typeof(AssetBundleLoader).GetField("firstTime", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, true);
            var material = new Material(Shader.Find("Standard")) { name = "Colors_env" };
            AssetBundle.Register("main", material, Prefab("Parking"), new Texture2D(2, 2) { name = "Colors_texture_Grass" });
            var place = ScriptableObject.CreateInstance<PlaceDefinition>();
            place.name = "grassroad";
            Object area = Scenes.ContainerArea;
            area.name = ResourceNames.CONTAINERAREA_PREF_ARR[0];
            AssetBundle.Register("grassroad", place, area);
            new GameObject("AssetBundleLoader", typeof(MoveMaterial), typeof(AssetBundleLoader))
                .GetComponent<AssetBundleLoader>().LoadRoadBundle(0);
        }
        if (PlacesManager.Instance == null) new GameObject("Places", typeof(ContentLockManager), typeof(PlacesManager));
        if (LevelManager.Instance == null)
        {
            var go = Inactive("LevelManager", typeof(LevelDisplay), typeof(LevelManager));
            go.GetComponent<LevelManager>().LevelDisplay = go.GetComponent<LevelDisplay>();
            go.GetComponent<LevelManager>().levelText = new GameObject("Level", typeof(Text)).GetComponent<Text>();
            go.SetActive(true);
        }
        if (MenuManager.Instance == null)
        {
            // Each panel field takes the garage panel of its name (garagePanel: "GaragePanel"), else a blank one.
            var go = Inactive("MenuManager", typeof(MenuManager));
            var menus = go.GetComponent<MenuManager>();
            var panels = GameObject.Find("GarageMenus").transform;
            foreach (FieldInfo f in typeof(MenuManager).GetFields())
            {
                if (f.FieldType != typeof(GameObject)) continue;
                Transform panel = panels.Find(char.ToUpper(f.Name[0]) + f.Name.Substring(1));
                f.SetValue(menus, panel != null ? panel.gameObject : Make(f.Name));
            }
            menus.highlighter = menus.garageHighlighter = go.AddComponent<ButtonHighlighter>();
            menus.highlighter.buttonMenus = new GameMenu[0];
            menus.highlighter.toggleButtons = new Toggle[0];
            go.SetActive(true);
            menus.EnterStartMenu();
        }
        if (GameManager.Instance == null)
        {
            var go = Inactive("GameManager", typeof(GameManager));
            var game = go.GetComponent<GameManager>();
            game.screenBgCapture = new GameObject("ScoreBg", typeof(ScoreScreenBgCapture)).GetComponent<ScoreScreenBgCapture>();
            game.loadingPanel = Make("Loading");
            game.enabled = false;   // its Start runs the whole game's InitGame
            go.SetActive(true);
        }
    }

    static GameObject Inactive(string name, params System.Type[] components)
    {
        var go = new GameObject(name);
        go.SetActive(false);
        foreach (var c in components) go.AddComponent(c);
        return go;
    }

    static GameObject Prefab(string name)
    {
        var go = new GameObject(name);
        EngineHost.MakePrefab(go);
        return go;
    }

    static GameObject Make(string name)
    {
        var go = new GameObject(name);
        go.SetActive(false);
        return go;
    }
}
