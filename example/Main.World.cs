// The world's part of scene 1: road building, traffic and its pool, explosions, places and their
// asset bundles, props, the psychedelic effect, the benchmark's test cases and the world's debug
// overlays. The bundles and prefabs are made once per program start (prefabs outlive scene loads).
using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    /// <summary>
    /// Static, so the prefabs made once by WorldAssets survive later scene loads and are handed to
    /// each new scene's pools.
    /// </summary>
    static GameObject[] commonCars, rareCars, explosions, testBlocks;
    static PackDifinition testPack;
    static GameObject resultRow;

    static partial void World()
    {
        // resultRow is the last asset WorldAssets makes, so a non-null value means every bundle
        // and prefab already exists and the whole build is skipped.
        if (resultRow == null) WorldAssets();

        // Traffic fill places 2 to 4 cars a block, each taking 2.5 on either side of its centre.
        var road = Make("RoadManager", null, typeof(RoadManager), typeof(RoadFillerParams)).GetComponent<RoadFillerParams>();
        road.randomDirection = true;
        road.spawnWindow = 10;
        road.carHalfSize = 2.5f;
        road.blockFillMin = 2;
        road.blockFillMax = 4;
        // Stall takes a LaneStall, so SideStall gets the same periods and percentages through its
        // base type.
        Stall(Add<LaneStall>("LaneStall"));
        Stall(Add<SideStall>("SideStall"));

        var pool = Add<PoolManager>("PoolManager");
        // The pool's car arrays are private inspector fields, so they are set by reflection
        // through Serialized.
        Serialized(pool, "commonArr", commonCars);
        Serialized(pool, "rareArr", rareCars);
        Serialized(pool, "initCarSetCount", 1);
        Add<ExplosionPool>("ExplosionPool").explosionArr = explosions;

        // One persistent object, as the loaders' duplicate checks expect: a reload's copy goes at once.
        var loaders = Make("Loaders", null, typeof(ResourceLoader), typeof(AssetBundleLoader), typeof(MoveMaterial));
        // The material scrolls at 0.5 a second backwards along y.
        loaders.GetComponent<MoveMaterial>().speed = new Vector2(0, -0.5f);
        var places = Make("PlacesManager", null, typeof(ContentLockManager), typeof(PlacesManager)).GetComponent<PlacesManager>();
        // Four colours, as many as the places WorldAssets registers.
        places.placesBgColors = new[] { new Color(0.6f, 0.8f, 1f), new Color(0.9f, 0.95f, 1f), new Color(1f, 0.85f, 0.6f), new Color(0.5f, 0.3f, 0.6f) };
        Add<WorldCreator>("WorldCreator");

        var settings = Add<GlobalSettings>("GlobalSettings");
        settings.maxVelocityFrw = 14;
        settings.maxVelocityBcw = 12;
        settings.billboardRoad = new[] { Blank("BillboardRoad1"), Blank("BillboardRoad2") };
        settings.billboardTown = new[] { Blank("BillboardTown1"), Blank("BillboardTown2") };
        // A blast's push (an impulse) throws a 1 kg pick-up or loose part at up to 10 m/s; a 1000 kg car hardly moves.
        settings.explosionSettings = new ExplosionSettings { force = 10, radius = 8, radiusBig = 12, radiusCar = 6, upForce = 2 };
        // The gasoline blast doubles the plain blast's force, and its 15 radius matches
        // gasolineExplosionRadius two lines down.
        settings.gasolineExplosionSettings = new ExplosionSettings { force = 20, radius = 15, radiusBig = 20, radiusCar = 12, upForce = 3 };
        settings.counterAnimateTime = 1;
        settings.gasolineExplosionRadius = 15;
        // Called without a value, Serialized only reads, so this returns the dictionary object
        // already held by the settings, and the entries below go straight into it.
        var destructables = ((EnumDestrSettingsDictionary)Serialized(settings, "destrSettingsStore")).dictionary;
        // Tables break without shaking the camera; trees, streetlights and billboards shake it for
        // 0.3.
        destructables[DestructableType.Table] = Destructable(DestructableType.Table, Tally.CrushTable, false);
        destructables[DestructableType.Tree] = Destructable(DestructableType.Tree, Tally.CrushTree, true);
        destructables[DestructableType.Streetlight] = Destructable(DestructableType.Streetlight, Tally.CrushStreetlight, true);
        destructables[DestructableType.Billboard] = Destructable(DestructableType.Billboard, Tally.CrushBillBoard, true);

        var psycho = Make("Psychedelic", null, typeof(Psychedelic), typeof(TextureCreator)).GetComponent<Psychedelic>();
        psycho.animSpeed = 0.2f;
        psycho.psychoTime = 5;

        // The light goes under TestManager, which keeps it across loads to switch it back on after the benchmark.
        var tests = Make("TestManager", null, typeof(FPSRecorder), typeof(TestManager));
        // The light is named like the scene's light that GameManager looks up, so a lookup by name
        // may find either one.
        var light = Add<Light>("Directional Light", tests.transform);
        var recorder = tests.GetComponent<FPSRecorder>();
        recorder.window = 1;
        recorder.testDuration = 5;
        recorder.runDelay = 1;
        // The recorder stays off until a test run enables it; each case records for 5 after a 1
        // delay, averaging over 1.
        recorder.enabled = false;
        var manager = tests.GetComponent<TestManager>();
        // Three TestCase components on one object, filled in the order they were added: cases[0]
        // to cases[2].
        manager.testsObject = Make("TestCases", tests.transform, typeof(TestCase), typeof(TestCase), typeof(TestCase));
        manager.resultPref = resultRow;
        manager.gameLight = light.gameObject;
        var cases = manager.testsObject.GetComponents<TestCase>();
        // Traffic rises from none to 50 at block 6 to 90 at block 12, each case with its own fixed
        // seed, so runs repeat the same road.
        TestCase("Empty road", cases[0], false, 0, 0, 11);
        TestCase("Traffic", cases[1], true, 50, 6, 22);
        TestCase("Heavy traffic", cases[2], true, 90, 12, 33);

        // The results table the menus show when the last case is done.
        Make("ResultContent", Make("TestResultsPanel").transform);
        // One object carries both the quality setter and the log callback.
        Make("Telemetry", null, typeof(InitialQualitySetter), typeof(LogCallback));
    }

    /// <summary>The world's overlay, made after GameManager: CarCounterEnabler's Start reads the test mode that GameManager's Start sets.</summary>
    static void WorldOverlay()
    {
        // Made without a parent, as the root of the overlay's button and counter.
        var hud = Make("WorldOverlay", null, typeof(CarCounterEnabler));
        Make("RunTest", hud.transform, typeof(Button), typeof(RunTest));
        var counter = Make("CarCounter", hud.transform, typeof(Text), typeof(CarCounter));
        // The counter starts hidden and is handed to the enabler, which decides whether to show
        // it.
        counter.SetActive(false);
        hud.GetComponent<CarCounterEnabler>().carCounter = counter;
    }

    /// <summary>
    /// Shared timing for both stall kinds: a stall every 1 to 3, spawning 40% each way, 30%
    /// two-way, released within 0.4.
    /// </summary>
    static void Stall(LaneStall stall)
    {
        stall.periodMin = 1;
        stall.periodMax = 3;
        stall.spawnPersentFrw = stall.spawnPersentBcw = 40;
        stall.spawnTwoWayFrw = stall.spawnTwoWayBcw = 30;
        stall.releaseDelayMax = 0.4f;
    }

    /// <summary>
    /// Every case starts on the two-way start block and then runs testPack, so WorldAssets must
    /// have run first, as World ensures.
    /// </summary>
    static void TestCase(string name, TestCase test, bool traffic, int fill, int block, int seed)
    {
        test.Name = name;
        test.enableTest = true;
        test.startPack = new PackExit { prefab = testBlocks[0], probability = 100 };
        test.pack = testPack;
        // With traffic off, both stalls and fill are disabled, so the fill numbers only matter for
        // the traffic cases.
        test.enableCarStalls = test.enableCarFill = traffic;
        test.carFillPersent = fill;
        test.carFillBlock = block;
        test.roadDirection = RoadDirection.TwoWay;
        test.seed = seed;
    }

    static DestructableSettings Destructable(DestructableType type, Tally tally, bool shake)
    {
        // A new ScriptableObject each call, so each destructable type holds its own settings.
        var s = ScriptableObject.CreateInstance<DestructableSettings>();
        s.destrType = type;
        s.sound = Sounds.thud;
        s.slowDownPersent = 0.2f;
        s.damageHP = 10;
        // Loose parts fly sideways by up to 2 either way, 3 to 6 up and 4 to 8 forward.
        s.explosionForceMin = new Vector3(-2, 3, 4);
        s.explosionForceMax = new Vector3(2, 6, 8);
        s.tally = tally;
        s.enableCameraShake = shake;
        s.shakeDuration = 0.3f;
        s.shakeAmplitude = 0.2f;
        return s;
    }

    /// <summary>The asset bundles of the game's StreamingAssets ("main" and one road bundle a place) and the prefabs.</summary>
    static void WorldAssets()
    {
        var env = Blank("Colors_env");
        var textures = new Texture2D[4];
        string[] names = { "Grass", "Winter", "goldWorld", "WW" };
        // The colour shifts per place: i=0 gives (0, 0.6, 0.8) and i=3 gives (0.6, 0.6, 0.2).
        for (int i = 0; i < 4; i++)
        {
            textures[i] = new Texture2D(2, 2) { name = "Colors_texture_" + names[i] };
            textures[i].SetPixel(0, 0, new Color(0.2f * i, 0.6f, 0.8f - 0.2f * i));
        }
        env.mainTexture = textures[0];
        AssetBundle.ResetAll();
        // The main bundle holds the environment materials, the parking prefab and all four place
        // textures.
        AssetBundle.Register("main", env, Blank("Colors_Special"), Prefab(Make("Parking")),
            textures[0], textures[1], textures[2], textures[3]);

        // Blocks 40 long; a pack's exits lead through a start block to the next pack.
        var oneWay = Segment("OneWayStart", true, false, false, env);
        var twoWayStart = Segment("TwoWayStart", true, true, false, env);
        var plain = Segment("Road", false, false, false, env);
        Wires(plain.transform);
        var billboard = Segment("RoadBillboard", false, false, false, env);
        Wires(billboard.transform);
        // With the ground 20 wide (x from -10 to 10), x=9 and x=-9 put the props at the two road
        // edges.
        Prop<DestructableB>(billboard.transform, "Table", DestructableType.Table, 9, 10);
        Prop<DestructableB>(billboard.transform, "Billboard", DestructableType.Billboard, -9, 25).gameObject.AddComponent<BillboardSelector>();
        var side = Segment("SideRoad", false, false, true, env);
        var twoWay = Segment("TwoWay", false, true, false, env);
        var twoWayTrees = Segment("TwoWayTrees", false, true, false, env);
        Prop<DestructableB>(twoWayTrees.transform, "Tree", DestructableType.Tree, -9, 15);
        Prop<DestructableB>(twoWayTrees.transform, "Tree", DestructableType.Tree, 9, 30);

        // The benchmark's single start block, used by every TestCase.
        testBlocks = new[] { twoWayStart };
        // testPack runs 3 to 6 two-way blocks, half-weighted toward tree blocks, and has no exits.
        testPack = Pack(new[] { twoWay }, new[] { twoWayTrees }, 0.5f, 3, 6);
        for (int i = 0; i < 4; i++)
        {
            // Index i also picks the container area prefab, so CONTAINERAREA_PREF_ARR needs at
            // least four entries.
            string bundle = new[] { "grassroad", "winterroad", "beachroad", "retroroad" }[i];
            var place = ScriptableObject.CreateInstance<PlaceDefinition>();
            place.name = bundle;
            // Each place opens on the one-way start block, leading into packDefs[0].
            place.startPrebabArr = new[] { new PackExit { prefab = oneWay, nextPack = 0, probability = 100 } };
            // nextPack indexes this array: pack 0 leads through a two-way start to pack 1 or back
            // to itself at 50% each, and pack 1 always returns to pack 0.
            place.packDefs = new[]
            {
                Pack(new[] { plain, billboard }, new[] { side }, 0.5f, 3, 7,
                    new PackExit { prefab = twoWayStart, nextPack = 1, probability = 50 },
                    new PackExit { prefab = oneWay, nextPack = 0, probability = 50 }),
                Pack(new[] { twoWay }, new[] { twoWayTrees }, 0.5f, 2, 5,
                    new PackExit { prefab = oneWay, nextPack = 0, probability = 100 }),
            };
            AssetBundle.Register(bundle, place, ContainerTrain(ResourceNames.CONTAINERAREA_PREF_ARR[i]));
        }

        var pickUp = PickUp("PickUpBox", PickUpType.Coin);
        var box = pickUp.AddComponent<BoxPickUp>();
        // The mesh, type and number arrays line up by index, five entries each, so a new pick-up
        // kind needs an entry in all three.
        box.meshArr = new[] { new Mesh(), new Mesh(), new Mesh(), new Mesh(), new Mesh() };
        box.pickUpTypeArr = new[] { PickUpType.Coin, PickUpType.Nitro, PickUpType.Rocket, PickUpType.Health, PickUpType.Letter };
        box.pickUpProb = new[] { 6, 2, 2, 1, 2 };
        var letter = pickUp.AddComponent<LetterSelector>();
        letter.letterArray = Letters;
        letter.meshFilter = pickUp.GetComponent<MeshFilter>();
        // The car takes a letter on a trigger, a coin on touching the box: a trigger wider than the box.
        var reach = pickUp.AddComponent<BoxCollider>();
        reach.isTrigger = true;
        // 2 by 1 by 2.
        reach.size = new Vector3(2, 1, 2);
        // Only the sedan gets colour variants; the truck keeps one look.
        commonCars = new[] { Npc("Sedan", NPCType.Normal, true), Npc("Truck", NPCType.Big) };
        var moneyCar = Npc("MoneyCar", NPCType.MoneyVan, false, typeof(MoneyCar)).GetComponent<MoneyCar>();
        moneyCar.pickUpPref = pickUp;
        moneyCar.ejectForce = new Vector3(0, 3, 36);   // up 1 m/s and on at 12 m/s: it falls back off the van onto the car that hit it, or beside it
        moneyCar.rocketPref = RocketPrefab();
        // Three places on the roof; i from 0 to 2 gives z of -2, -1 and 0.
        moneyCar.pickUpPlacement = new Transform[3];
        for (int i = 0; i < 3; i++)
        {
            moneyCar.pickUpPlacement[i] = Make("PickUpPlace", moneyCar.transform).transform;
            moneyCar.pickUpPlacement[i].localPosition = new Vector3(0, 2.3f, i - 2);   // on the roof (1.8 m), toward the back
        }
        var moneyVan = Npc("MoneyVan", NPCType.MoneyVan, false, typeof(MoneyVanExplode)).GetComponent<MoneyVanExplode>();
        moneyVan.coin = Make("Coins", moneyVan.transform);
        moneyVan.crystal = Make("Crystals", moneyVan.transform);
        moneyVan.coinPref = PickUp("Coin", PickUpType.Coin);
        moneyVan.crystalPref = PickUp("Crystal", PickUpType.Crystal);
        // The van sends coins or crystals flying with force (4, 8), and coinVanProb 70 goes with
        // the coin choice.
        moneyVan.force = new Vector2(4, 8);
        moneyVan.coinVanProb = 70;
        // Six rare kinds; the money car and money van come with the extra components made above.
        rareCars = new[] { Npc("Bus", NPCType.Bus), moneyCar.gameObject, moneyVan.gameObject,
            Npc("PsychoVan", NPCType.PsychoVan, false, typeof(PsychoCar)), Npc("GasolineTruck", NPCType.GasolineTruck), Npc("Train", NPCType.Train) };

        // One prefab per explosion type, named by type, such as "ExplosionGasoline".
        explosions = new[] { Explosion(ExplosionType.Default), Explosion(ExplosionType.Smokeless), Explosion(ExplosionType.Gasoline) };

        // Made last, so its presence tells World that WorldAssets finished.
        resultRow = Prefab(Make("ResultRow", null, typeof(TestResult)));
        // The row's three Text children show the case name, average FPS and minimum FPS.
        var row = resultRow.GetComponent<TestResult>();
        row.testName = Add<Text>("Name", resultRow.transform);
        row.avrFps = Add<Text>("AverageFPS", resultRow.transform);
        row.minFps = Add<Text>("MinFPS", resultRow.transform);
    }

    /// <summary>
    /// A plain Standard-shader material, named so lookups by name find it.
    /// </summary>
    static Material Blank(string name) => new Material(Shader.Find("Standard")) { name = name };

    /// <summary>A road block: ground, the lane path (w is the heading) and the NextTrigger at its end.</summary>
    static GameObject Segment(string name, bool laneStart, bool twoWay, bool sideRoad, Material env)
    {
        // Each block is saved as a prefab, and all share one environment material.
        var segment = Prefab(Make(name, null, typeof(CenterLane3d), typeof(BoxCollider), typeof(MeshRenderer), typeof(MeshFilter)));
        segment.GetComponent<MeshRenderer>().sharedMaterial = env;
        var ground = segment.GetComponent<BoxCollider>();
        // The ground is 20 wide and 40 long; centre z 20 and y -0.5 make it span z 0 to 40, with
        // its top at y 0.
        ground.size = new Vector3(20, 1, 40);
        ground.center = new Vector3(0, -0.5f, 20);
        var lane = segment.GetComponent<CenterLane3d>();
        lane.hasLaneStart = laneStart;
        lane.isTwoWayRoad = twoWay;
        lane.isSideRoad = sideRoad;
        lane.path = new Vector4[4];
        // A straight block's points are (0, 0, 0), (0, 0, 10), (0, 0, 20) and (0, 0, 30), heading
        // 0; a side road runs x 12 to 42 at z 20, heading -π/2.
        for (int i = 0; i < 4; i++)
            lane.path[i] = sideRoad ? new Vector4(12 + 10 * i, 0, 20, -Mathf.PI / 2) : new Vector4(0, 0, 10 * i, 0);
        if (sideRoad)
        {
            // Side ground 36 by 16 centred at x 28 covers x 10 to 46 and z 12 to 28, under the
            // side lane's points.
            var sideGround = Add<BoxCollider>("SideGround", segment.transform);
            sideGround.size = new Vector3(36, 1, 16);
            sideGround.center = new Vector3(28, -0.5f, 20);
        }
        // The trigger sits at z 40, the block's far edge, and spans the full 20 width.
        var next = Add<BoxCollider>("NextTrigger", segment.transform);
        next.tag = "NextTrigger";
        next.transform.localPosition = new Vector3(0, 0, 40);
        next.isTrigger = true;
        next.size = new Vector3(20, 20, 1);
        return segment;
    }

    static PackDifinition Pack(GameObject[] common, GameObject[] rare, float rareCoeff, int minLen, int maxLen, params PackExit[] exits) =>
        new PackDifinition { commonBlocks = common, rareBlocks = rare, rareCoeff = rareCoeff, minLen = minLen, maxLen = maxLen, exits = exits };

    /// <summary>A prop that breaks into loose parts: a trigger, the whole model and the parts (hidden).</summary>
    static T Prop<T>(Transform segment, string name, DestructableType type, float x, float z) where T : DestructableB
    {
        // The prop is parented to the block, so its x and z are block-local.
        var prop = Make(name, segment, typeof(T), typeof(BoxCollider));
        prop.transform.localPosition = new Vector3(x, 0, z);
        var trigger = prop.GetComponent<BoxCollider>();
        trigger.isTrigger = true;
        // The trigger is 1.5 by 1.5 and 4 tall; centre y 2 spans it from the ground to 4.
        trigger.size = new Vector3(1.5f, 4, 1.5f);
        trigger.center = new Vector3(0, 2, 0);
        var destructable = prop.GetComponent<T>();
        destructable.destructableType = type;
        destructable.wholeObject = Make("Whole", prop.transform, typeof(MeshRenderer), typeof(MeshFilter));
        destructable.partsObject = Make("Parts", prop.transform, typeof(MaterialSetter));
        // Three rigid parts, hidden with their parent until the prop breaks.
        for (int i = 0; i < 3; i++)
            Make("Part", destructable.partsObject.transform, typeof(Rigidbody), typeof(MeshRenderer), typeof(MeshFilter));
        destructable.partsObject.SetActive(false);
        return destructable;
    }

    /// <summary>Two poles with the wire between them; the connector links the first to the previous block's last.</summary>
    static void Wires(Transform segment)
    {
        // Poles stand at x 10.5, z 0 and 20, typed as streetlights so they use the Streetlight
        // settings.
        var poles = new DestructableWirepole[2];
        for (int i = 0; i < 2; i++)
        {
            poles[i] = Prop<DestructableWirepole>(segment, "Wirepole", DestructableType.Streetlight, 10.5f, 20 * i);
            poles[i].wireForward = Make("Wire", poles[i].transform);
            poles[i].wireForwardParts = Make("WireParts", poles[i].transform);
            poles[i].wireForwardParts.SetActive(false);
        }
        // Only the second pole's backward link is set here; the first one's comes through the
        // connector.
        poles[1].backwardWirepole = poles[0];
        var connector = segment.gameObject.AddComponent<WirelineConnectorData>();
        connector.firstWirepole = poles[0];
        connector.lastWirepole = poles[1];
    }

    static GameObject ContainerTrain(string name)
    {
        // One prefab per container area, named from the resource list.
        var area = Prefab(Make(name, null, typeof(ContainerTrain)));
        var train = area.GetComponent<ContainerTrain>();
        train.moveSpeed = 10;
        train.containerLength = 6;
        train.train = Make("Train", area.transform).transform;
        train.tail = Make("Tail", train.train).transform;
        train.endPos = Make("End", area.transform).transform;
        // A new carriage prefab per area, whose animator reference points at its own Animator.
        train.carragePref = Prefab(Make("Carriage", null, typeof(CarrigeContainer), typeof(Animator)));
        var carriage = train.carragePref.GetComponent<CarrigeContainer>();
        carriage.animator = carriage.GetComponent<Animator>();
        carriage.placementBase = Make("Placement", carriage.transform).transform;
        return area;
    }

    static GameObject PickUp(string name, PickUpType type)
    {
        var pickUp = Prefab(Make(name, null, typeof(Rigidbody), typeof(BoxCollider), typeof(PickUpObject), typeof(MeshFilter), typeof(MeshRenderer)));
        // Tagged "PickUp", on a rigid body, so the box and the loose coins and crystals all share
        // this setup.
        pickUp.tag = "PickUp";
        pickUp.GetComponent<PickUpObject>().pickUp = type;
        // 3 kg: MoneyCar's random eject impulse (up to 10 each way) spreads a crate up to 3 m/s, into the next lane at most;
        // the drag stands in for the road's friction, so a pick-up that lands waits for the car.
        pickUp.GetComponent<Rigidbody>().mass = 3;
        pickUp.GetComponent<Rigidbody>().drag = 0.5f;
        return pickUp;
    }

    /// <summary>A traffic car: body and wheels for real mode, a trigger for the lazy mode, a renderer watching visibility.</summary>
    static GameObject Npc(string name, NPCType type, bool colours = false, params Type[] special)
    {
        // Every traffic car gets the same component set; special adds kinds such as MoneyCar or
        // PsychoCar.
        var car = Prefab(Make(name, null, typeof(Rigidbody), typeof(BoxCollider), typeof(NPCInfo), typeof(NPCRoadData),
            typeof(NPCLifeCycle), typeof(NPCLaneFollow), typeof(LazyLaneFollow), typeof(NPCController), typeof(HitManager), typeof(NPCExplosion)));
        foreach (Type t in special) car.AddComponent(t);
        car.tag = "AICar";
        // At 1000 kg, a car barely moves under the blast impulses set above.
        car.GetComponent<Rigidbody>().mass = 1000;
        car.GetComponent<NPCInfo>().npc = type;
        var trigger = car.GetComponent<BoxCollider>();
        trigger.isTrigger = true;
        // 2 wide, 4.5 long, 1.5 tall; centre y 1.05 spans it from 0.3 to 1.8.
        trigger.size = new Vector3(2, 1.5f, 4.5f);
        trigger.center = new Vector3(0, 1.05f, 0);

        var life = car.GetComponent<NPCLifeCycle>();
        life.collidersRoot = Make("Colliders", car.transform, typeof(BoxCollider));
        // The colliders root is tagged like the car root.
        life.collidersRoot.tag = "AICar";
        var body = life.collidersRoot.GetComponent<BoxCollider>();
        // The solid body copies the trigger's box, so both modes cover the same space.
        body.size = trigger.size;
        body.center = trigger.center;
        life.wheelsRoot = Make("Wheels", car.transform);
        var controller = car.GetComponent<NPCController>();
        controller.enginePower = 3000;
        controller.brakeTorque = 6000;
        controller.wheelColliders = new WheelCollider[4];
        for (int i = 0; i < 4; i++)
        {
            controller.wheelColliders[i] = Add<WheelCollider>("Wheel", life.wheelsRoot.transform);
            // Even i goes left (-0.9), odd right; i<2 goes front (1.4): i=0 is front left, i=3
            // rear right.
            controller.wheelColliders[i].transform.localPosition = new Vector3(i % 2 == 0 ? -0.9f : 0.9f, 0.5f, i < 2 ? 1.4f : -1.4f);
        }

        var model = Make("Model", car.transform, typeof(MeshFilter), typeof(MeshRenderer), typeof(VisibilityManager));
        // The model's visibility watcher reports to the car's life cycle.
        model.GetComponent<VisibilityManager>().lifeCycle = life;
        if (colours)
        {
            var meshes = car.AddComponent<NPCMeshSelector>();
            meshes.meshFilter = model.GetComponent<MeshFilter>();
            // Three meshes and three colours paired by index.
            meshes.meshArr = new[] { new Mesh(), new Mesh(), new Mesh() };
            meshes.carColor = new[] { CarColor.Red, CarColor.Blue, CarColor.White };
        }
        return car;
    }

    static GameObject Explosion(ExplosionType type)
    {
        var explosion = Prefab(Make("Explosion" + type, null, typeof(Explosion), typeof(ParticleSystem), typeof(AudioSource)));
        explosion.GetComponent<Explosion>().explosionType = type;
        explosion.GetComponent<Explosion>().smoke = Make("Smoke", explosion.transform, typeof(ParticleSystem));
        return explosion;
    }

    /// <summary>An inspector field the script keeps private ([SerializeField]): read or filled as Unity's inspector does.</summary>
    static object Serialized(object target, string field, object value = null)
    {
        // The field must exist, public or private, or the next lines throw; a null value reads
        // without writing.
        FieldInfo f = target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
        if (value != null) f.SetValue(target, value);
        return f.GetValue(target);
    }
}
