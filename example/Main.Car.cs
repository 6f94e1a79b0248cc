// Scene 1, the player car's part: the PlayerCar host with the components that run the car and its
// car prefab, the five control schemes, the HUD and its layout editor, the cameras, and the run's
// managers (combo, distance, score, sound, skills).
using System;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    static partial void Car()
    {
        // The HUD layouts come first: the HUD's loader reads them as it is enabled.
        var layouts = Add<HUDPositionManager>("HUDPositionManager");
        // Five layouts, one per scheme. Arrow also shows both arrows and Wheel shows the wheel.
        // Classic, Keyboard and Tilt show only the three elements CarLayout always enables.
        layouts.controlSettings = new[]
        {
            CarLayout(GameControlls.Arrow, HUDElement.LeftArrow, HUDElement.RightArrow),
            CarLayout(GameControlls.Classic),
            CarLayout(GameControlls.Keyboard),
            CarLayout(GameControlls.Tilt),
            CarLayout(GameControlls.Wheel, HUDElement.WheelControll),
        };
        // The HUD root receives its layout loader only after every element under it exists, and
        // only then is switched off.
        var hud = Make("HUD").transform;
        // The panels the menus show: the score screen (Lose_v2), the button-layout editor and the skills.
        var panels = Make("CarPanels").transform;

        // ---- the run's managers ----
        var sound = Make("SoundManager", null, typeof(AudioSource), typeof(AudioSource), typeof(SoundManager)).GetComponent<SoundManager>();
        // One-second mono clips: 44100 samples at 44100 Hz, not streamed.
        sound.gameMusic = AudioClip.Create("OldMusic", 44100, 1, 44100, false);
        sound.gameMusicArr = new[] { AudioClip.Create("Kasl1", 44100, 1, 44100, false), AudioClip.Create("Kasl2", 44100, 1, 44100, false) };
        // Every Sounds value gets a 0.1 s clip (4410 samples at 44100 Hz), so the dictionary has
        // an entry for each member of the enum.
        var clips = (EnumSoundDictionary)Serialized(sound, "soundsDictStore");
        foreach (Sounds s in Enum.GetValues(typeof(Sounds))) clips.dictionary[s] = AudioClip.Create(s.ToString(), 4410, 1, 44100, false);
        Make("MusicPlayback", null, typeof(AudioSource), typeof(MusicPlayback));

        Add<SkillManager>("SkillManager");
        var combo = Add<ComboManager>("ComboManager");
        combo.comboUI = Make("Combo", hud, typeof(Animator));
        combo.comboCountMP = Add<TextMeshProUGUI>("ComboCount", combo.comboUI.transform);
        combo.comboIndicator = Add<Image>("ComboIndicator", combo.comboUI.transform);
        // Three parallel tiers: index 0 pairs level 5 with coefficient 10 and gold factor 1, and
        // index 2 pairs 20 with 20 and 2.
        combo.comboLevel = new[] { 5, 10, 20 };
        combo.comboCoeff = new[] { 10, 15, 20 };
        combo.comboToGoldCoeff = new[] { 1f, 1.5f, 2f };
        combo.comboTime = 2;
        Add<DistanceManager>("DistanceManager").distanceTextMP = Add<TextMeshProUGUI>("Distance", hud);

        // The score screen is filled with its texts first and switched off only at the end, so
        // each Add lands under it while it is still active.
        var scoreScreen = Make("LosePanel_v2", panels).transform;
        var score = Add<ScoreManager>("ScoreManager");
        score.scoreValueAnim = Add<CounterAnimator>("ScoreValue", scoreScreen);
        score.scoreValueAnim.animationCurve = Curve(0, 0, 1, 1);
        score.scoreValueAnim.textMesh = score.scoreValueAnim.gameObject.AddComponent<TextMeshProUGUI>();
        score.distance = Add<Text>("ScoreDistance", scoreScreen);
        score.combo = Add<Text>("ScoreCombo", scoreScreen);
        score.totalGold = Add<Text>("TotalGold", scoreScreen);
        score.goldForCombo = Add<Text>("GoldForCombo", scoreScreen);
        score.goldForDistance = Add<Text>("GoldForDistance", scoreScreen);
        score.goldForCars = Add<Text>("GoldForCars", scoreScreen);
        score.goldForQuest = Add<Text>("GoldForQuest", scoreScreen);
        score.highScoreText = Add<Text>("HighScore", scoreScreen);
        score.mansplainscore = Add<Mansplainscore>("Comment", scoreScreen);
        // The comment bubble's Text lives on the same object as Mansplainscore.
        score.mansplainscore.bubleText = score.mansplainscore.gameObject.AddComponent<Text>();
        score.mansplainscore.zeroScoreCutOff = 10;
        score.mansplainscore.ratioCutOff = new[] { 0.3f, 0.6f, 0.9f, 1.1f };
        // Hidden until a menu shows it.
        scoreScreen.gameObject.SetActive(false);

        // ---- the HUD: dashboard, power-up buttons, steering controls ----
        var dashBoard = Make("DashBoard", hud, typeof(RectTransform));
        var bombPanel = Make("BombTimerPanel", dashBoard.transform);
        var fire = Make("FireButton", hud, typeof(RectTransform)).transform;
        var boost = Make("BoostButton", hud, typeof(RectTransform)).transform;
        var wheel = Make("WheelControll", hud, typeof(RectTransform)).GetComponent<RectTransform>();
        wheel.sizeDelta = new Vector2(300, 300);
        // Both arrows are HoldButtons. ArrowControlls receives them further down.
        var leftArrow = Make("LeftArrow", hud, typeof(RectTransform), typeof(HoldButton)).GetComponent<HoldButton>();
        var rightArrow = Make("RightArrow", hud, typeof(RectTransform), typeof(HoldButton)).GetComponent<HoldButton>();
        var classic = Make("ClassicButtons", hud);
        // ClassicControlls receives this holder and starts with it hidden.
        classic.SetActive(false);

        // ---- the PlayerCar host: CarCreator and the components it inits and starts ----
        var host = Make("PlayerCar", null, typeof(CarCreator), typeof(CarUserControl), typeof(BombTimer), typeof(BombBeepEffect),
            typeof(CarFiniteBoost), typeof(DamageSystem), typeof(MineDamage), typeof(NoDamageTally), typeof(RocketFire),
            typeof(SpeedDisplay), typeof(Speedomtr), typeof(DriveStartMover), typeof(FallDetector), typeof(ExplosionPhysics),
            typeof(BombControll));
        // Parked on the right shoulder: traffic keeps within 6.7 m of the road's centre (lanes 3.55 apart, offsets, 2 m wide cars).
        host.transform.position = new Vector3(8, 0, -25);

        var bomb = host.GetComponent<BombTimer>();
        // BombTimer's two speeds: minSpeed 40, instaDeathSpeed 15.
        bomb.minSpeed = 40;
        bomb.instaDeathSpeed = 15;
        host.GetComponent<BombBeepEffect>().normalPeriod = 1;

        var nitro = host.GetComponent<CarFiniteBoost>();
        nitro.boostButton = boost.gameObject.AddComponent<Button>();
        // The HUD's boost button calls the same Boost that KeyboardControlls reaches through
        // carBoost.
        nitro.boostButton.onClick.AddListener(nitro.Boost);
        nitro.boostButtonImage = boost.gameObject.AddComponent<Image>();
        nitro.boostCountText = Add<TextMeshProUGUI>("BoostCount", boost);
        nitro.duration = 2;
        nitro.cooldownDiff = 0.5f;

        var damage = host.GetComponent<DamageSystem>();
        damage.healthTextMP = Add<TextMeshProUGUI>("Health", dashBoard.transform);
        damage.carHealthLeft = Add<Image>("HealthLeft", dashBoard.transform);
        damage.carHealth = Add<Image>("HealthBar", dashBoard.transform);
        // Impulse thresholds of 1000 and 5000. healthPickUp is 8.
        damage.minInpulse = 1000;
        damage.normInpulse = 5000;
        damage.healthPickUp = 8;
        // Five colours running from green through yellow and orange to red and black.
        damage.damageColors = new[] { new Color(0, 1, 0), new Color(1, 1, 0), new Color(1, 0.5f, 0), Color.red, Color.black };
        damage.normalSmoke = new Gradient();
        damage.heavySmoke = new Gradient();

        var mine = host.GetComponent<MineDamage>();
        mine.explosionDelay = 0.1f;
        mine.explosionForce = 100;
        mine.explosionPref = Prefab(Make("MineBlast"));

        var rockets = host.GetComponent<RocketFire>();
        // A single rocket prefab, built by RocketPrefab.
        rockets.rockets = new[] { RocketPrefab() };
        rockets.fireButton = fire.gameObject.AddComponent<Button>();
        rockets.fireButton.onClick.AddListener(rockets.Fire);
        rockets.rocketCountText = Add<TextMeshProUGUI>("RocketCount", fire);

        var speedDisplay = host.GetComponent<SpeedDisplay>();
        // SpeedDisplay holds the bomb panel itself, as well as the ring and time shown inside it.
        speedDisplay.bombTimerPanel = bombPanel;
        speedDisplay.boomImage = Add<Image>("BombRing", bombPanel.transform);
        speedDisplay.bombTimeMP = Add<TextMeshProUGUI>("BombTime", bombPanel.transform);
        speedDisplay.dashBoard = dashBoard;
        // Hidden only after SpeedDisplay has its reference and the children exist.
        bombPanel.SetActive(false);
        var speedometer = host.GetComponent<Speedomtr>();
        speedometer.speedTextMP = Add<TextMeshProUGUI>("Speed", dashBoard.transform);
        speedometer.speedLine = Add<Image>("SpeedLine", dashBoard.transform);
        speedometer.maxValue = 200;

        // The drive-in: straight up the shoulder, speeding up to about the cruise speed; the player steers into the lanes.
        var driveIn = host.GetComponent<DriveStartMover>();
        // Keys run from 2 at time 0 to 24 at time 1. directionPath stays 0 throughout, so no
        // sideways offset is added.
        driveIn.accelCurve = new AnimationCurve(new Keyframe(0, 2), new Keyframe(1, 24));
        driveIn.directionPath = Curve(0, 0, 1, 0);
        driveIn.speed = 0.5f;
        var fall = host.GetComponent<FallDetector>();
        // FallDetector's limits: maxDiffY 0.03 and maxTimeFalling 0.5 s.
        fall.maxDiffY = 0.03f;
        fall.maxTimeFalling = 0.5f;
        // These run before Init or OnPlayerStart only to fail: they start switched off.
        foreach (Type t in new[] { typeof(CarUserControl), typeof(BombTimer), typeof(CarFiniteBoost), typeof(SpeedDisplay), typeof(Speedomtr), typeof(FallDetector) })
            ((Behaviour)host.GetComponent(t)).enabled = false;

        // ---- the controls: one component a scheme, in GameControlls order ----
        var controls = Make("Controls", null, typeof(ArrowControlls), typeof(ClassicControlls), typeof(KeyboardControlls),
            typeof(TiltControlls), typeof(WheelControlls));
        // All five schemes sit on one Controls object, which CarUserControl holds.
        host.GetComponent<CarUserControl>().controllsObject = controls;
        controls.GetComponent<ArrowControlls>().leftButton = leftArrow;
        controls.GetComponent<ArrowControlls>().rightButton = rightArrow;
        var classicControlls = controls.GetComponent<ClassicControlls>();
        classicControlls.buttonHolder = classic;
        classicControlls.leftButton = Add<HoldButton>("ClassicLeft", classic.transform);
        classicControlls.rightButton = Add<HoldButton>("ClassicRight", classic.transform);
        // Keyboard control reaches firing and boosting through the same components the HUD buttons
        // call.
        controls.GetComponent<KeyboardControlls>().rocketFire = rockets;
        controls.GetComponent<KeyboardControlls>().carBoost = nitro;
        controls.GetComponent<WheelControlls>().wheelRect = wheel;
        controls.GetComponent<WheelControlls>().wheelImage = Make("WheelImage", wheel, typeof(RectTransform)).GetComponent<RectTransform>();

        // ---- the HUD's layout loader (the HUD is the menus' HUD panel, shown for the run) and the button-layout editor ----
        hud.gameObject.AddComponent<ButtonSettingsLoader>().elementPositions = new[] { (RectTransform)fire, (RectTransform)boost,
            (RectTransform)dashBoard.transform, wheel, (RectTransform)leftArrow.transform, (RectTransform)rightArrow.transform };
        hud.gameObject.SetActive(false);

        var editor = Make("ButtonSettings", panels, typeof(ButtonSettingsLoader), typeof(ButtonSettings));
        // Each element is named after its HUDElement value, e.g. i = 0 gives "Edit" followed by
        // that element's name. Its unfilled outline starts hidden.
        var elements = new RectTransform[6];
        for (int i = 0; i < elements.Length; i++)
        {
            elements[i] = Make("Edit" + (HUDElement)i, editor.transform, typeof(RectTransform)).GetComponent<RectTransform>();
            var outline = Add<Image>("OutlineImage", elements[i]);
            outline.fillCenter = false;
            outline.gameObject.SetActive(false);
        }
        editor.GetComponent<ButtonSettingsLoader>().elementPositions = elements;
        var dropdown = editor.GetComponent<ButtonSettings>().dropdown = Add<Dropdown>("ControlsDropdown", editor.transform);
        // The options are the GameControlls names in the enum's value order.
        dropdown.AddOptions(new System.Collections.Generic.List<string>(Enum.GetNames(typeof(GameControlls))));
        Button("DefaultLayout", editor.transform, editor.GetComponent<ButtonSettings>().LoadDefaultPositon);
        editor.SetActive(false);

        // ---- the cameras ----
        var mainCamera = Make("Main Camera", null, typeof(Camera));
        // The MainCamera tag is what Camera.main looks for.
        mainCamera.tag = "MainCamera";
        var garageCamera = Make("GarageCamera", null, typeof(Camera));
        garageCamera.SetActive(false);
        var buyRandomCamera = Make("BuyRandomCamera", null, typeof(Camera));
        buyRandomCamera.SetActive(false);
        // A 20 by 20 by 1 trigger wall 60 m ahead on z. The kinematic Rigidbody lets trigger
        // events fire without physics moving it.
        var trigger = Make("CreatorTrigger", null, typeof(BoxCollider), typeof(Rigidbody), typeof(CameraTrigger));
        trigger.transform.position = new Vector3(0, 0, 60);
        trigger.GetComponent<BoxCollider>().isTrigger = true;
        trigger.GetComponent<BoxCollider>().size = new Vector3(20, 20, 1);
        trigger.GetComponent<Rigidbody>().isKinematic = true;
        var rig = Make("CameraRig", null, typeof(CameraFollow), typeof(CameraSelector2), typeof(CameraSetter));
        var follow = rig.GetComponent<CameraFollow>();
        follow.creatorTrigger = trigger.transform;
        follow.enableOffset = true;
        follow.carMaxOffset = 3;
        follow.dampFactor = 2;
        follow.offsetDeadZone = 0.01f;
        var selector = rig.GetComponent<CameraSelector2>();
        selector.mainCamera = mainCamera;
        selector.garageCamera = garageCamera;
        selector.buyRandomCamera = buyRandomCamera;
        // Start, top-down and third-person views, each with its own position, angle, field of
        // view, fog and clip distance.
        selector.startCameraOffset = new CameraOffset { position = new Vector3(0, 4, -8), rotation = new Vector3(15, 0, 0), fov = 60, fogDistance = 100, clipingPlane = 300 };
        selector.topdownCameraOffset = new CameraOffset { position = new Vector3(0, 25, -6), rotation = new Vector3(70, 0, 0), fov = 50, fogDistance = 80, clipingPlane = 200 };
        selector.thirdCameraOffset = new CameraOffset { position = new Vector3(0, 5, -10), rotation = new Vector3(20, 0, 0), fov = 65, fogDistance = 120, clipingPlane = 400 };
        selector.cameraLerpSpeed = 1;
        // The chained assignment leaves all three fields pointing to one AnimationCurve, so
        // changing one changes the others.
        selector.cameraLerpCurve = selector.cameraRotateCurve = selector.cameraFovCurve = Curve(0, 0, 1, 1);

        // ---- settings: music choice and sound switches (the volumes are slider callbacks) ----
        var settings = Add<MisicSettings>("SoundSettings");
        // Choosing Kasl clears Old and tells the settings. Choosing Old clears Kasl, and Kasl's
        // listener then reports false.
        settings.selectKasl = Toggle("KaslMusic", settings.transform, on => { settings.selectOld.isOn = !on; settings.OnMusicSelect(on); });
        settings.selectOld = Toggle("OldMusic", settings.transform, on => settings.selectKasl.isOn = !on);   // the two are one choice
        Toggle("SoundOn", settings.transform, on => SoundManager.Instance.SetOnSound(on));
        Toggle("MusicOn", settings.transform, on => SoundManager.Instance.SetOnMusic(on));
        // This leaves Kasl selected. Old goes from on to off, its listener sets Kasl to on, which
        // it already is, so no further change fires and OnMusicSelect is not called during the
        // build.
        settings.selectOld.isOn = false;

        // ---- the skills panel ----
        var skills = Make("Skills", panels, typeof(SkillDisplay), typeof(SkillLevelDisplay));
        var skillDisplay = skills.GetComponent<SkillDisplay>();
        skillDisplay.priceText = Add<Text>("SkillPrice", skills.transform);
        skillDisplay.descrText = Add<Text>("SkillDescr", skills.transform);
        skillDisplay.coeffText = Add<Text>("SkillCoeff", skills.transform);
        skillDisplay.buyButton = Button("BuySkill", skills.transform, skillDisplay.BuyCurrent);
        skillDisplay.levelLine = new Image[4];
        // Four level marks, SkillLevel0 to SkillLevel3.
        for (int i = 0; i < 4; i++) skillDisplay.levelLine[i] = Add<Image>("SkillLevel" + i, skills.transform);
        skillDisplay.onColor = new Color(0, 1, 0);
        skillDisplay.offColor = new Color(0.5f, 0.5f, 0.5f);
        foreach (SkillType s in Enum.GetValues(typeof(SkillType)))
        {
            // Each iteration gets its own copy, so every button passes its own skill's value.
            int index = (int)s;
            Button("Skill" + s, skills.transform, () => skillDisplay.OnSkillSelect(index));
        }
        skills.GetComponent<SkillLevelDisplay>().skillLevelText = Add<Text>("SkillPoints", skills.transform);
        skills.SetActive(false);
    }

    /// <summary>The player's car as the last main scene built it, for the cars' data to name.</summary>
    public static GameObject PlayerCarPrefab { get; private set; }

    /// <summary>The player's car: body, wheels, models for each damage state and the wreck, effects.</summary>
    static GameObject CarPrefab()
    {
        var car = Prefab(Make("PlayerCarPrefab", null, typeof(Rigidbody), typeof(CarControllerTest), typeof(LaneControll),
            typeof(CarUI), typeof(CarModelSwitcher), typeof(CollisionDetector), typeof(PickerUp)));
        car.tag = "Player";
        var body = car.GetComponent<Rigidbody>();
        // A 1000 kg body with a light drag of 0.1.
        body.mass = 1000;
        body.drag = 0.1f;
        var colliders = Make("Colliders", car.transform, typeof(BoxCollider));
        colliders.tag = "Player";
        colliders.GetComponent<BoxCollider>().center = new Vector3(0, 0.8f, 0);
        // A box 1.8 wide, 0.8 tall and 4 long, centred 0.8 up.
        colliders.GetComponent<BoxCollider>().size = new Vector3(1.8f, 0.8f, 4);

        var wheels = new WheelCollider[4];
        var meshes = new GameObject[4];
        for (int i = 0; i < 4; i++)
        {
            // Front pair first: CarControllerTest steers wheels 0 and 1.
            var at = new Vector3(i % 2 == 0 ? -0.8f : 0.8f, 0.4f, i < 2 ? 1.3f : -1.3f);
            wheels[i] = Add<WheelCollider>("Wheel" + i, car.transform);
            wheels[i].transform.localPosition = at;
            wheels[i].radius = 0.4f;
            meshes[i] = Make("WheelMesh" + i, car.transform);
            meshes[i].transform.localPosition = at;
        }
        var controller = car.GetComponent<CarControllerTest>();
        Serialized(controller, "m_WheelColliders", wheels);
        Serialized(controller, "m_WheelMeshes", meshes);
        // The float literals carry an f so that each value passed is a float rather than a double.
        Serialized(controller, "m_MaximumSteerAngle", 15f);
        Serialized(controller, "m_TractionControl", 0.2f);
        Serialized(controller, "m_SlipLimit", 0.3f);
        Serialized(controller, "m_BrakeTorque", 2000f);
        Serialized(controller, "m_ReverseTorque", 500f);
        // These two fields are public and are set directly.
        controller.m_FullTorqueOverAllWheels = 4000;
        controller.m_MaxSpeed = 160;
        // Switched on when the run starts, so its Start (which launches the car) waits until then.
        controller.enabled = false;

        var lane = car.GetComponent<LaneControll>();
        // Lane control is on, with a 0.1 maximum angle, a 0.02 dead zone, and a slower return
        // inside the dead zone (0.05 against 0.3).
        lane.isEnabled = true;
        lane.maxAngle = 0.1f;
        lane.deadZoneAngle = 0.02f;
        lane.returnSpeed = 0.3f;
        lane.returnSpeedInDeadZone = 0.05f;

        var ui = car.GetComponent<CarUI>();
        ui.bombFlashImage = Make("BombFlash", car.transform).transform;
        ui.bombFlashImage.gameObject.SetActive(false);
        ui.barrelPosition = Make("Barrel", car.transform).transform;
        // The body ends at z = 2, so the barrel sits 0.5 ahead of its front face and 1 up.
        ui.barrelPosition.localPosition = new Vector3(0, 1, 2.5f);
        ui.boostPart = Add<ParticleSystem>("BoostFire", car.transform);
        ui.smokePart = Add<ParticleSystem>("Smoke", car.transform);

        var models = car.GetComponent<CarModelSwitcher>();
        models.baseModel = Make("Model", car.transform);
        models.baseColliders = colliders;
        models.forwardCollisionModel = Make("CrashModel", car.transform);
        models.forwardCollisionModel.SetActive(false);
        models.explosionModel = Make("Wreck", car.transform);
        // Two wreck parts, each with its own collider and body, under a wreck model that starts
        // hidden.
        for (int i = 0; i < 2; i++)
            Make("WreckPart" + i, models.explosionModel.transform, typeof(BoxCollider), typeof(Rigidbody));
        models.explosionModel.SetActive(false);
        models.bombObject = Make("Bomb", car.transform);
        models.explosionForceMin = new Vector3(-3, 5, -3);
        // Per-axis bounds: x and z from -3 to 3, y from 5 to 10.
        models.explosionForceMax = new Vector3(3, 10, 3);
        return car;
    }

    static HUDControlSettings CarLayout(GameControlls controls, params HUDElement[] shown)
    {
        // Six default positions, one per HUDElement value, with index i going to element i.
        var positions = new[] { new Vector2(950, 300), new Vector2(950, 550), new Vector2(540, 150), new Vector2(200, 300), new Vector2(100, 300), new Vector2(300, 300) };
        var settings = ScriptableObject.CreateInstance<HUDControlSettings>();
        settings.controllsType = controls;
        settings.HUDElements = new HUDElementSettings[positions.Length];
        for (int i = 0; i < positions.Length; i++)
        {
            var element = (HUDElement)i;
            // Fire, boost and the dashboard are enabled in every scheme. Other elements are
            // enabled only if they are passed in shown: Arrow enables five and Classic three.
            bool always = element == HUDElement.FireButton || element == HUDElement.BoostButton || element == HUDElement.DashBoard;
            settings.HUDElements[i] = new HUDElementSettings { element = element, position = positions[i], isEnabled = always || Array.IndexOf(shown, element) >= 0 };
        }
        return settings;
    }

    static Toggle Toggle(string name, Transform parent, UnityEngine.Events.UnityAction<bool> onChange)
    {
        var toggle = Add<Toggle>(name, parent);
        // isOn is set before the listener is added, so creating a toggle fires no callback.
        toggle.isOn = true;
        toggle.onValueChanged.AddListener(onChange);
        return toggle;
    }

    /// <summary>The rocket the player's car fires, and a money car's load when it is blown up.</summary>
    static GameObject RocketPrefab()
    {
        var rocket = Prefab(Make("Rocket", null, typeof(Rocket), typeof(ExplosionPhysics), typeof(BoxCollider), typeof(Rigidbody)));
        rocket.tag = "Rocket";
        rocket.GetComponent<Rocket>().speed = 60;
        rocket.GetComponent<Rocket>().lifeTime = 2;
        // A 0.3 by 0.3 by 2 kinematic trigger box, so it reports contacts without being pushed by
        // them.
        rocket.GetComponent<BoxCollider>().isTrigger = true;
        rocket.GetComponent<BoxCollider>().size = new Vector3(0.3f, 0.3f, 2);
        rocket.GetComponent<Rigidbody>().isKinematic = true;
        return rocket;
    }

    /// <summary>
    /// A curve with two keys, (t0, v0) and (t1, v1), e.g. Curve(0, 0, 1, 1) runs from 0 to 1.
    /// </summary>
    static AnimationCurve Curve(float t0, float v0, float t1, float v1) => new AnimationCurve(new Keyframe(t0, v0), new Keyframe(t1, v1));
}
