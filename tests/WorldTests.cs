using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using Xunit;

public class WorldTests
{
    /// <summary>Scene 1 as the game starts it: GameManager.InitGame lays the place's first 75 blocks
    /// from the base position (z = -25, at the parked car) and fills them with traffic, unless
    /// the road filler's inspector range says none.</summary>
    static void StartWorld(bool fill = true)
    {
        Play.Start();
        // A fresh program: no error reported yet.
        typeof(LogCallback).GetField("n", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, 0);
        SceneManager.LoadScene(1);
        if (!fill)
        {
            var p = RoadManager.Instance.GetComponent<RoadFillerParams>();
            p.blockFillMin = p.blockFillMax = 0;
        }
        EngineHost.Frame();
    }

    static GameObject Car => CarCreator.Instance.car;

    static List<GameObject> Segments() =>
        WorldCreator.Instance.transform.Cast<Transform>().Select(t => t.gameObject).ToList();

    static string Block(GameObject segment) => segment.name.Replace("(Clone)", "");

    static List<GameObject> Traffic() =>
        PoolManager.Pool.transform.Cast<Transform>().Select(t => t.gameObject).Where(g => g.activeSelf).ToList();

    [Fact]
    public void RoadIsLaidAheadOfTheCarAsItDrives()
    {
        StartWorld();
        Assert.Equal(75, Segments().Count);
        Play.Drive();
        var arrows = GameObject.Find("Loaders").GetComponent<MoveMaterial>().material;
        float offset = arrows.mainTextureOffset.y;

        EngineHost.Seconds(3);

        // Each NextTrigger the camera's trigger (ahead of the car) passed laid one more block at the
        // far end, each block where the last one ends.
        var segments = Segments();
        int passed = segments.Count(g => !g.GetComponentsInChildren<BoxCollider>().First(c => c.CompareTag("NextTrigger")).enabled);
        Assert.InRange(passed, 2, 4);
        Assert.Equal(75 + passed, segments.Count);
        for (int i = 0; i < segments.Count; i++)
            Assert.Equal(new Vector3(0, 0, 40 * i - 25), segments[i].transform.position);
        Assert.Equal("OneWayStart", Block(segments[0]));
        // The new blocks were registered: the road's path runs into them.
        Assert.True(RoadManager.Instance.LastRoad().LastPoint().z > segments[segments.Count - 2].transform.position.z);
        // The road's arrows (the main bundle's arrow material) run along it.
        Assert.Equal("Colors_Special", arrows.name);
        Assert.Equal(offset - 1.5f, arrows.mainTextureOffset.y, 3);
    }

    [Fact]
    public void BlocksComeInPacksJoinedByTheirExits()
    {
        StartWorld();
        var blocks = Segments().Select(Block).ToList();

        // A place starts with its start exit; a pack's run of 3..6 (2..4) blocks, never two rare
        // ones in a row, ends in an exit block that leads into the pack it names.
        Assert.Equal("OneWayStart", blocks[0]);
        var packs = new Dictionary<string, (string[] blocks, int min, int max)>
        {
            ["OneWayStart"] = (new[] { "Road", "RoadBillboard", "SideRoad" }, 3, 6),
            ["TwoWayStart"] = (new[] { "TwoWay", "TwoWayTrees" }, 2, 4),
        };
        int i = 0, exits = 0;
        while (true)
        {
            var pack = packs[blocks[i]];
            int run = 0;
            for (i++; i < blocks.Count && pack.blocks.Contains(blocks[i]); i++, run++)
                Assert.False(blocks[i] == pack.blocks.Last() && blocks[i - 1] == pack.blocks.Last());
            if (i == blocks.Count) break;
            Assert.InRange(run, pack.min, pack.max);
            exits++;
        }
        Assert.True(exits > 5);
        Assert.Contains("TwoWayStart", blocks);
        Assert.Contains("SideRoad", blocks);

        // A benchmark case builds its own start block, then its one pack over and over.
        TestManager.Instance.NextTestCase();
        WorldCreator.Instance.Init(true, TestManager.Instance.GetCurTestCase());
        int before = Segments().Count;
        WorldCreator.Instance.InitialCreateMultiple(12, new Vector3(0, 0, 5000));
        var test = Segments().Skip(before).Select(Block).ToList();
        Assert.Equal("TwoWayStart", test[0]);
        Assert.All(test.Skip(1), b => Assert.Contains(b, new[] { "TwoWay", "TwoWayTrees" }));
    }

    static readonly float[] lanes = { -5.325f, -1.775f, 1.775f, 5.325f };

    static float LaneX(GameObject car) => lanes.OrderBy(x => Mathf.Abs(x - car.transform.position.x)).First();

    static bool Real(GameObject car) => car.GetComponent<NPCLaneFollow>().enabled;

    static float Depth(GameObject car) =>
        Vector3.Dot(car.transform.position - Camera.main.transform.position, Camera.main.transform.forward);

    [Fact]
    public void TrafficFillsTheLanesAndDrivesOnceSeen()
    {
        StartWorld();
        var mainRoad = Traffic().Where(c => Mathf.Abs(c.transform.position.x) < 10).ToList();
        Assert.True(mainRoad.Count > 100);
        // A side road has traffic of its own, and the main road goes on filling past it.
        var blocks = Segments().Select(Block).ToList();
        int side = Enumerable.Range(0, blocks.Count - 1).First(i => blocks[i] == "SideRoad" && blocks[i + 1].StartsWith("Road"));
        Assert.Contains(Traffic(), c => c.transform.position.x > 10);
        Assert.Contains(mainRoad, c => c.transform.position.z > 40 * side && c.transform.position.z < 40 * side + 40);
        var start = new Dictionary<GameObject, Vector3>();
        foreach (var car in mainRoad)
        {
            // Placed on its lane's line, facing along the road one way or the other.
            Assert.Equal(LaneX(car), car.transform.position.x, 3);
            Assert.Equal(1, Mathf.Abs(Vector3.Dot(car.transform.forward, Vector3.forward)), 3);
            start[car] = car.transform.position;
        }

        EngineHost.Seconds(1);

        // Cars the camera sees (ahead, within its far clip) drive on their wheels; the others are
        // moved along the lane by the lazy follower. Both keep to their lane and their way.
        Assert.Contains(mainRoad, c => c.activeSelf && Real(c));
        Assert.Contains(mainRoad, c => c.activeSelf && !Real(c));
        foreach (var car in mainRoad.Where(c => c.activeSelf))
        {
            float depth = Depth(car);
            if (depth > 5 && depth < Camera.main.farClipPlane - 5) Assert.True(Real(car));
            if (depth < -5 || depth > Camera.main.farClipPlane + 5) Assert.False(Real(car));
            Assert.Equal(!Real(car), car.GetComponent<Rigidbody>().isKinematic);
            float moved = Vector3.Dot(car.transform.position - start[car], car.transform.forward);
            Assert.InRange(moved, 8, 16);
            Assert.InRange(car.transform.position.x - LaneX(car), -1.2f, 1.2f);
        }
    }

    [Fact]
    public void CarsLeftBehindGoBackToThePoolForReuse()
    {
        StartWorld();
        Play.Drive();
        float z = Car.transform.position.z;
        var seenEarly = Traffic().Where(c => c.transform.position.z > z + 5 && c.transform.position.z < z + 35 && c.transform.forward.z > 0).ToList();
        EngineHost.Run(2);
        Assert.NotEmpty(seenEarly);
        Assert.All(seenEarly, c => Assert.True(Real(c)));

        // Passed by the car, then unseen for more than 10 s: back in the pool.
        var released = new HashSet<GameObject>();
        for (int i = 0; i < 800; i++)
        {
            EngineHost.Frame();
            released.UnionWith(seenEarly.Where(c => !c.activeSelf));
        }
        Assert.Equal(seenEarly.Count, released.Count);

        var pool = PoolManager.Pool;
        pool.ReleaseAll();
        Assert.Equal(0, pool.ActiveCount);
        int size = pool.transform.childCount;
        var placed = Enumerable.Range(0, size).Select(_ => pool.Place(Vector3.zero, false, 0)).ToList();
        Assert.Equal(size, placed.Distinct().Count());
        Assert.Equal(size, pool.transform.childCount);
        pool.Place(Vector3.zero, false, 0);
        Assert.Equal(size + 1, pool.transform.childCount);
        pool.Release(placed[3]);
        Assert.Same(placed[3], pool.Place(Vector3.zero, false, 0));
    }

    [Fact]
    public void StallsSendCarsInFromRoadStartsAndSideRoads()
    {
        StartWorld(fill: false);
        Assert.Empty(Traffic());

        EngineHost.Seconds(8);

        Assert.Contains(Traffic(), c => Mathf.Abs(c.transform.position.x) < 10);
        Assert.Contains(Traffic(), c => c.transform.position.x > 10);
    }

    [Fact]
    public void LaneChangesGoEitherWayButNeverOffTheRoad()
    {
        StartWorld(fill: false);
        var data = PoolManager.Pool.Place(Vector3.zero, false, 0).GetComponent<NPCRoadData>();
        ILane lane = Segments()[0].GetComponent<CenterLane3d>();
        var oneWay = new Road3d(lane, null, RoadDirection.Forward, 0);
        var twoWay = new Road3d(lane, null, RoadDirection.TwoWay, 0);
        int[] Directions(Road3d road, int laneIndex) => Enumerable.Range(0, 40).Select(_ =>
        {
            data.Init(road, 0, laneIndex);
            return data.ChangeLaneDir();
        }).Distinct().OrderBy(d => d).ToArray();

        Assert.Equal(new[] { 1 }, Directions(oneWay, 0));
        Assert.Equal(new[] { -1, 1 }, Directions(oneWay, 1));
        Assert.Equal(new[] { -1, 1 }, Directions(oneWay, 2));
        Assert.Equal(new[] { -1 }, Directions(oneWay, 3));
        Assert.Equal(new[] { -1 }, Directions(twoWay, 1));
        Assert.Equal(new[] { 1 }, Directions(twoWay, 2));
    }

    /// <summary>The next car out of the pool that is of the kind asked for, put on the first road.</summary>
    static GameObject Spawn(Func<GameObject, bool> kind, float z = 30)
    {
        var skipped = new List<GameObject>();
        GameObject car;
        while (!kind(car = PoolManager.Pool.Place(new Vector3(1.775f, 0, z), false, 0)))
            skipped.Add(car);
        skipped.ForEach(PoolManager.Pool.Release);
        car.GetComponent<NPCLifeCycle>().Init(RoadManager.Instance.Roads[0], (int)(z / 10), 2, false);
        return car;
    }

    static GameObject Spawn(NPCType type) => Spawn(c => c.GetComponent<NPCInfo>().npc == type && c.GetComponent<MoneyCar>() == null);

    static List<string> Roots(string name) =>
        EngineHost.ActiveObjects.Where(o => o.name == name && o.transform.parent == null).Select(o => o.name).ToList();

    [Fact]
    public void SpecialCarsDoTheirPartWhenHitOrBlasted()
    {
        StartWorld(fill: false);
        var tallies = new Dictionary<Tally, int>();
        foreach (Tally t in new[] { Tally.BlastNPC, Tally.BlastBus, Tally.CarHit })
            TallyEvents.Instance.Register(t, n => tallies[t] = tallies.GetValueOrDefault(t) + n);

        // The money car drops a box of its load when the player runs into it.
        var moneyCar = Spawn(c => c.GetComponent<MoneyCar>() != null);
        EngineHost.Run(2);
        Car.transform.position = moneyCar.transform.position + new Vector3(0, 0, -6);
        Car.GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 30);
        EngineHost.Seconds(0.5f);
        Assert.Equal(1, tallies[Tally.CarHit]);
        Assert.Single(Roots("PickUpBox(Clone)"));

        // Blasted: the van throws out 3 coins or crystals, the psycho van sets the world's texture
        // going, the gasoline truck's blast is a gasoline one, a bus counts as a bus, a train just goes.
        int coins = CoinsManager.Instance.GetCoinsCount();
        var van = Spawn(c => c.GetComponent<MoneyVanExplode>() != null).GetComponent<NPCExplosion>().ExplodeNPC();
        Assert.True(van.smokeless);
        Assert.Equal(3, Roots("Coin(Clone)").Count + Roots("Crystal(Clone)").Count);
        var env = AssetBundleLoader.Instance.GetMainMaterial();
        var look = (env.mainTexture, env.mainTextureScale, env.mainTextureOffset);
        Spawn(NPCType.PsychoVan).GetComponent<NPCExplosion>().ExplodeNPC();
        Assert.NotEqual(look, (env.mainTexture, env.mainTextureScale, env.mainTextureOffset));
        Assert.True(Spawn(NPCType.GasolineTruck).GetComponent<NPCExplosion>().ExplodeNPC().gasolineTruck);
        Spawn(NPCType.Bus).GetComponent<NPCExplosion>().ExplodeNPC();
        var train = Spawn(NPCType.Train);
        train.GetComponent<NPCExplosion>().ExplodeNPC(true);
        Assert.False(train.activeSelf);
        Assert.Equal(4, tallies[Tally.BlastNPC]);
        Assert.Equal(1, tallies[Tally.BlastBus]);
        Assert.Equal(coins + 4, CoinsManager.Instance.GetCoinsCount());
    }

    [Fact]
    public void PropsBreakAndPolesTakeTheirWiresAlong()
    {
        StartWorld(fill: false);
        var segments = Segments();
        DestructableWirepole pole = null;
        for (int k = 1; k < segments.Count; k++)
        {
            var wires = segments[k].GetComponent<WirelineConnectorData>();
            var before = segments[k - 1].GetComponent<WirelineConnectorData>();
            if (wires == null) continue;
            Assert.Same(before == null ? null : before.lastWirepole, wires.firstWirepole.backwardWirepole);
            if (before != null) pole = wires.firstWirepole;
        }
        Assert.NotNull(pole);
        var back = pole.backwardWirepole;
        pole.Destruct(false);
        Assert.True(pole.wireForwardParts.activeSelf && back.wireForwardParts.activeSelf);
        Assert.False(pole.wholeObject.activeSelf);
        Assert.True(pole.partsObject.activeSelf);
        EngineHost.Seconds(3.1f);
        Assert.True(pole == null);

        // A traffic car breaks a table quietly; the player's crash into a tree counts.
        int tables = 0, trees = 0;
        TallyEvents.Instance.Register(Tally.CrushTable, n => tables += n);
        TallyEvents.Instance.Register(Tally.CrushTree, n => trees += n);
        var place = AssetBundleLoader.Instance.LoadRoadBundle(0);
        var table = UnityEngine.Object.Instantiate(place.packDefs[0].commonBlocks[1], new Vector3(0, 0, 3000), Quaternion.identity)
            .GetComponentsInChildren<DestructableB>().First(d => d.destructableType == DestructableType.Table);
        Spawn(NPCType.Normal).transform.position = table.transform.position;
        var tree = UnityEngine.Object.Instantiate(place.packDefs[1].rareBlocks[0], new Vector3(0, 0, 3100), Quaternion.identity)
            .GetComponentInChildren<DestructableB>();
        Car.transform.position = tree.transform.position;
        EngineHost.Frame();
        Assert.False(table.wholeObject.activeSelf);
        Assert.False(tree.wholeObject.activeSelf);
        Assert.Equal(0, tables);
        Assert.Equal(1, trees);
    }

    [Fact]
    public void PlacesSetTextureSkyAndFogAndOpenWithTheLevel()
    {
        StartWorld(fill: false);
        var env = AssetBundleLoader.Instance.GetMainMaterial();
        var colors = PlacesManager.Instance.placesBgColors;
        Assert.Equal("Colors_texture_Grass", env.mainTexture.name);
        Assert.Equal(colors[0], RenderSettings.fogColor);
        Assert.Equal(colors[0], Camera.main.backgroundColor);

        Assert.True(PlacesManager.Instance.SelectPlace(3));
        Assert.Equal("Colors_texture_WW", env.mainTexture.name);
        Assert.Equal(colors[3], RenderSettings.fogColor);
        Assert.Equal(colors[3], Camera.main.backgroundColor);
        Assert.Equal(3, Storage.Get(KeysInt.PlacesIndex));
        Assert.False(PlacesManager.Instance.SelectPlace(3));
        Assert.Equal("retroroad", AssetBundleLoader.Instance.LoadRoadBundle(3).name);
        Assert.Equal("ContainerTrainWW", AssetBundleLoader.Instance.GetContainerArea(3).name);

        // Winter opens at level 4 (1800 experience), summer at level 7 (4500).
        foreach (var (exp, winter, summer) in new[] { (1799, false, false), (1800, true, false), (4500, true, true) })
        {
            Storage.Set(KeysInt.Experience, exp);
            SceneManager.LoadScene(1);
            EngineHost.Frame();
            Assert.Equal(winter, ContentLockManager.Instance.GetLockOpenStatus(LockedContent.Places_Winter));
            Assert.Equal(summer, ContentLockManager.Instance.GetLockOpenStatus(LockedContent.Places_Summer));
        }
    }

    /// <summary>What is logged from now on.</summary>
    static List<string> Logs()
    {
        var logs = new List<string>();
        Application.logMessageReceived += (message, stack, type) => logs.Add(message);
        return logs;
    }

    [Fact]
    public void BenchmarkCasesRunInTurnWithTheirRoadAndFpsRows()
    {
        // The hidden button starts the benchmark on its third click: the scene starts again in test mode.
        StartWorld();
        var button = GameObject.Find("RunTest");
        PointerHost.Click(button);
        PointerHost.Click(button);
        Assert.False(Storage.Get(KeysBool.EnableTest, false));
        var game = GameManager.Instance;
        PointerHost.Click(button);
        for (int i = 0; i < 200 && GameManager.Instance == game; i++) EngineHost.Frame();
        EngineHost.Frame();

        // The first case: its seed, its own blocks, no traffic.
        Assert.Equal("Empty road", TestManager.Instance.GetCurTestCase().Name);
        Assert.Equal("TwoWayStart", Block(Segments()[0]));
        Assert.Equal(RoadDirection.TwoWay, RoadManager.Instance.LastRoad().GetRoadDirection());
        var recorder = TestManager.Instance.GetComponent<FPSRecorder>();
        recorder.Run();
        EngineHost.Seconds(4.5f);
        Assert.Empty(Traffic());

        // FPS windows of a second each, after the warm-up; one row of the results table shows them.
        var windows = ((List<List<FPSData>>)typeof(FPSRecorder).GetField("testData", BindingFlags.NonPublic | BindingFlags.Instance)
            .GetValue(recorder)).Single();
        Assert.Equal(3, windows.Count);
        Assert.All(windows, w => Assert.Equal(50, w.avr, 1));
        var row = UnityEngine.Object.Instantiate(TestManager.Instance.resultPref).GetComponent<TestResult>();
        row.SetData(new List<FPSData> { new FPSData(50, 40), new FPSData(30, 20) }, "Traffic");
        Assert.Equal(new[] { "Traffic", "40.0", "20.0" }, new[] { row.testName.text, row.avrFps.text, row.minFps.text });

        // The cases run in turn, then from the first again.
        var names = Enumerable.Range(0, 3).Select(_ => { TestManager.Instance.NextTestCase(); return TestManager.Instance.GetCurTestCase().Name; });
        Assert.Equal(new[] { "Traffic", "Heavy traffic", "Empty road" }, names);
    }

    [Fact]
    public async System.Threading.Tasks.Task CarCountFpsAndErrorsAreReported()
    {
        StartWorld();
        var logs = Logs();
        var counter = GameObject.Find("WorldOverlay").GetComponent<CarCounterEnabler>().carCounter;
        counter.SetActive(true);
        Play.Drive();
        EngineHost.Seconds(6.5f);
        // The counter follows the pool's active count, a poll (0.1 s) behind.
        Assert.Contains(Enumerable.Range(0, 20), _ =>
        {
            EngineHost.Frame();
            return counter.GetComponent<UnityEngine.UI.Text>().text == PoolManager.Pool.ActiveCount.ToString();
        });
        Assert.Contains("Recorded fps: 50", logs.Select(l => l.Substring(0, Math.Min(l.Length, 16))));

        // An error goes to the database under the game's version and this device's id.
        Debug.LogError("Road lost");
        var devices = (Dictionary<string, object>)(await Firebase.Database.FirebaseDatabase.DefaultInstance.RootReference
            .Child("ErrorByVer").Child(Application.version.Replace(".", "-")).GetValueAsync()).Value;
        Assert.Contains(devices.Values.Cast<Dictionary<string, object>>().SelectMany(d => d.Values),
            r => (string)((Dictionary<string, object>)r)["condition"] == "Road lost");
    }

    [Fact]
    public void NumberLoggersAndGeneratorMonoRunToTheEnd()
    {
        Play.Start();
        var logs = Logs();
        var go = new GameObject("Loggers");
        go.SetActive(false);
        go.AddComponent<BlockTest>().N = 3;
        var ptest = go.AddComponent<Ptest>();
        var packs = go.AddComponent<PackPtest>();
        ptest.n = packs.n = 9;
        ptest.m = packs.m = 1;
        var prob = go.AddComponent<ProbTest>();
        prob.n = 4;
        prob.zeroProb = 0.5f;
        var generator = go.AddComponent<GeneratorMono>();
        GameObject Block(string name) => Scenes.Make(name);
        generator.prefs1 = new[] { Block("a1"), Block("a2") };
        generator.pref12 = Block("t12");
        generator.pref13 = Block("t13");
        generator.prefs2 = new[] { Block("b1"), Block("b2") };
        generator.prefs3 = new[] { Block("c1"), Block("c2") };
        generator.parent = go.transform;
        go.SetActive(true);
        EngineHost.Frame();

        // BlockTest: three blocks of 1 to 3 ascending spots below 9.
        string all = string.Join("|", logs);
        var blocks = all.Split("=== Start Block === ").Skip(1).Select(b => b.Split('|')
            .Where(l => l.StartsWith("Next int: ")).Select(l => int.Parse(l.Substring(10))).ToList()).ToList();
        Assert.Equal(3, blocks.Count);
        Assert.All(blocks, b => { Assert.InRange(b.Count, 1, 3); Assert.Equal(b.OrderBy(x => x), b); Assert.All(b, x => Assert.InRange(x, 0, 8)); });
        // Ptest and PackPtest: each of their four runs sums its probabilities to 1.
        var sums = logs.Where(l => l.StartsWith("sum: ")).Select(l => float.Parse(l.Substring(5), System.Globalization.CultureInfo.InvariantCulture)).ToList();
        Assert.Equal(8, sums.Count);
        Assert.All(sums, x => Assert.Equal(1, x, 3));
        Assert.Contains(logs, l => l.StartsWith("Probability 0: 0.5"));

        // GeneratorMono: 3 or 4 blocks of the first set, then a transition into its own set.
        for (int i = 0; i < 12; i++) generator.CreateNext(new Vector3(0, 0, 40 * i));
        string names = string.Concat(go.transform.Cast<Transform>().Select(t => t.name[0] == 't' ? t.name.Substring(0, 3) : t.name.Substring(0, 1)));
        Assert.Matches("^a{3,4}(t12b{3,4}|t13c{3,4})", names);
    }

    [Fact]
    public void TheBenchmarkDrivesEachCaseWholeShowsTheCarCountAndLeavesTheLightOn()
    {
        StartWorld();
        var logs = Logs();
        for (int i = 0; i < 3; i++) PointerHost.Click(GameObject.Find("RunTest"));
        EngineHost.Seconds(1);
        // Test mode shows the car count.
        Assert.True(GameObject.Find("CarCounter") != null);

        // Each case drives its 5 s with no bomb; the light, off for the cases, is on again after.
        for (int i = 0; i < 2000 && MenuManager.Instance.CurrentMenu != GameMenu.TestResults; i++) EngineHost.Frame();
        Assert.Equal(3, GameObject.Find("ResultContent").transform.childCount);
        Assert.DoesNotContain("Explode fun in BombTimer", logs);
        Assert.True(GameManager.Instance.mainLight.gameObject.activeInHierarchy);
        Assert.False(Storage.Get(KeysBool.EnableTest));
    }

    [Fact]
    public async System.Threading.Tasks.Task AButtonHandlersExceptionIsReportedAndTheGameGoesOn()
    {
        StartWorld();
        var play = GameObject.Find("Play");
        play.GetComponent<UnityEngine.UI.Button>().onClick.AddListener(() => throw new InvalidOperationException("Handler failed"));
        Play.Drive();
        Assert.Equal(GameMenu.HUD, MenuManager.Instance.CurrentMenu);
        var devices = (Dictionary<string, object>)(await Firebase.Database.FirebaseDatabase.DefaultInstance.RootReference
            .Child("ErrorByVer").Child(Application.version.Replace(".", "-")).GetValueAsync()).Value;
        Assert.Contains(devices.Values.Cast<Dictionary<string, object>>().SelectMany(d => d.Values),
            r => ((string)((Dictionary<string, object>)r)["condition"]).StartsWith("InvalidOperationException: Handler failed"));
    }
}
