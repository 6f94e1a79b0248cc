/*
 * Exercises the driving game end to end. Each test builds a run through CarRun: Start gives the
 * menu and Driving gives a car already on the lane. An optional setup action writes stored prefs
 * before the scene comes up. Tests then advance simulated time with EngineHost.Seconds, Frame or
 * Run, feed input through PointerHost and Input, and check the car, the HUD texts and the
 * managers. The helpers at the top read HUD text by object name, place points ahead of the car,
 * reach panels under CarPanels and tell whether the car is wrecked. NpcAt and MoneyCarAt draw from
 * the traffic pool until a car of the wanted kind comes up.
 */
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

public class CarTests
{
    /// <summary>
    /// No null check: if no object or text component is found, the test fails with a null reference
    /// rather than an assertion.
    /// </summary>
    static string Text(string name) => GameObject.Find(name).GetComponent<TextMeshProUGUI>().text;
    /// <summary>
    /// Ahead runs along world z from the car's current position, lifted half a unit; At(40, 2) is
    /// 40 ahead and 2 to the side.
    /// </summary>
    static Vector3 At(float ahead, float x = 0) => CarRun.Car.transform.position + new Vector3(x, 0.5f, ahead);
    /// <summary>
    /// Goes through Transform.Find, which also reaches inactive children, so a panel can be read
    /// before it is shown.
    /// </summary>
    static GameObject Panel(string name) => GameObject.Find("CarPanels").transform.Find(name).gameObject;
    /// <summary>
    /// The car's Wreck child being active is what the tests take as the car having blown up.
    /// </summary>
    static bool Wrecked => CarRun.Car.transform.Find("Wreck").gameObject.activeSelf;

    [Fact]
    public void DriveInThenTheRunCruisesAlongTheLane()
    {
        CarRun.Start();
        var controller = CarRun.Car.GetComponent<CarControllerTest>();
        PointerHost.Click(GameObject.Find("Play"));
        // One second in, the drive-in is still running and the controller stays off; the next 1.1
        // s lets it finish.
        EngineHost.Seconds(1);
        Assert.False(controller.enabled);
        EngineHost.Seconds(1.1f);
        // The drive-in ends near the lane start, with z between -2 and 5.
        Assert.InRange(CarRun.Car.transform.position.z, -2, 5);
        Assert.Equal(8, CarRun.Car.transform.position.x, 1);   // up the shoulder, clear of the traffic
        Assert.True(controller.enabled);   // the drive-in's end started the run

        // Closing the how-to-play panel and moving into a lane starts the cruise. The HUD shows
        // the speed as "75", and no bomb timer is shown while the car keeps that speed.
        PointerHost.Click(GameObject.Find("CloseHowToPlay"));
        Play.IntoLane();
        EngineHost.Seconds(2);
        Assert.InRange(CarRun.Speed, 73, 77);
        // 75 km/h is about 20.8 m/s, so two seconds add roughly 42 m to where the drive-in left
        // the car.
        Assert.InRange(CarRun.Car.transform.position.z, 45, 60);
        Assert.InRange(CarRun.Car.transform.position.x, 4.8f, 5.8f);
        Assert.Equal("75", Text("Speed"));
        Assert.Null(GameObject.Find("BombTimerPanel"));
    }

    [Fact]
    public void EachControlSchemeSteersAndSensitivityScalesIt()
    {
        // Index i is stored as ControllType and cast to GameControlls in the message, so this
        // order must match the enum's order.
        System.Action[] right =
        {
            () => PointerHost.Down(GameObject.Find("RightArrow")),
            () => PointerHost.Down(GameObject.Find("ClassicRight")),
            () => Input.SetAxis("Horizontal", 1),
            () => Input.SetAcceleration(new Vector3(0.5f, 0, -1)),
            () =>
            {
                // A swipe needs a Began touch in one frame before the Moved touch 100 pixels to
                // its right, so a frame runs between them.
                Input.SetTouches(new Touch { position = new Vector2(150, 800), phase = TouchPhase.Began });
                EngineHost.Frame();
                Input.SetTouches(new Touch { position = new Vector2(250, 800), phase = TouchPhase.Moved });
            },
        };
        for (int scheme = 0; scheme < right.Length; scheme++)
        {
            // Each pass restarts the run with that scheme stored before setup.
            CarRun.Driving(setup: () => Storage.Set(KeysInt.ControllType, scheme));
            float x = CarRun.Car.transform.position.x;
            right[scheme]();
            EngineHost.Seconds(0.5f);
            // More than 1 unit of sideways drift in half a second counts as steering right.
            Assert.True(CarRun.Car.transform.position.x > x + 1, (GameControlls)scheme + " steers right");
        }

        // Half sensitivity: tilt 0.2 gives 0.2 x 3 x 0.5 of full lock (15 degrees).
        CarRun.Driving(setup: () => { Storage.Set(KeysInt.ControllType, (int)GameControlls.Tilt); Storage.Set(KeysInt.ControllSensitivity, 25); });
        Input.SetAcceleration(new Vector3(0.2f, 0, -1));
        EngineHost.Frame();
        // Checked to three decimals after a single frame, so the expected steer angle is reached
        // at once rather than eased in: 0.2 × 3 × 0.5 × 15 = 4.5.
        Assert.Equal(4.5f, CarRun.Car.GetComponent<CarControllerTest>().CurrentSteerAngle, 3);
    }

    [Fact]
    public void ButtonLayoutEditorChoosesTheSchemeAndKeepsDraggedPositions()
    {
        CarRun.Start(setup: () => Storage.Set(KeysInt.ControllType, (int)GameControlls.Classic));
        MenuManager.Instance.ShowButtonSettings();
        // With the later asserts, this drag by (-100, 50) moves the Classic fire button from the
        // default (950, 300) to (850, 350).
        PointerHost.Drag(GameObject.Find("EditFireButton"), new Vector2(-100, 50));
        MenuManager.Instance.GoBack();

        // Scene 1 again on the same prefs: the Classic layout is kept, under Classic only.
        CarRun.Start(again: true);
        // Kept so the test can check later that switching schemes hides the Classic buttons.
        var classic = CarRun.Part<CarUserControl>().controllsObject.GetComponent<ClassicControlls>().buttonHolder;
        Assert.True(classic.activeSelf);
        MenuManager.Instance.ShowButtonSettings();
        var fire = GameObject.Find("EditFireButton").GetComponent<RectTransform>();
        Assert.Equal(new Vector2(850, 350), fire.anchoredPosition);
        // The Arrow layout's fire button is still at the default, so the drag was saved for
        // Classic only.
        Assert.Equal(new Vector2(950, 300), HUDPositionManager.Instance.LoadPosition(GameControlls.Arrow, HUDElement.FireButton).Item2);
        // DefaultLayout puts the fire button back at (950, 300) at once.
        PointerHost.Click(GameObject.Find("DefaultLayout"));
        Assert.Equal(new Vector2(950, 300), fire.anchoredPosition);

        // Setting the dropdown value stores the scheme straight away, shows the Arrow edit buttons
        // and hides the Classic holder.
        GameObject.Find("ControlsDropdown").GetComponent<Dropdown>().value = (int)GameControlls.Arrow;
        Assert.Equal((int)GameControlls.Arrow, Storage.Get(KeysInt.ControllType));
        Assert.True(GameObject.Find("EditLeftArrow").activeSelf);
        Assert.False(classic.activeSelf);

        // The car steers with the chosen scheme at once.
        MenuManager.Instance.GoBack();
        Play.Drive();
        EngineHost.Seconds(1);
        float x = CarRun.Car.transform.position.x;
        PointerHost.Down(GameObject.Find("RightArrow"));
        EngineHost.Seconds(0.5f);
        Assert.True(CarRun.Car.transform.position.x > x + 1);
    }

    [Fact]
    public void NitroSpeedsUpForItsDurationThenEasesBack()
    {
        // The storage key is made of car name, item and level; Nitro level 2 gives two boosts,
        // shown as "2".
        CarRun.Driving(setup: () => Storage.SetByKey("sedan_Nitro_level", 2));
        Assert.Equal("2", Text("BoostCount"));
        PointerHost.Click(GameObject.Find("BoostButton"));
        // Two updates are enough: 0.8 of the 160 km/h top speed, about 128 km/h, is expected right
        // after the press, not ramped up.
        EngineHost.Run(2);
        Assert.InRange(CarRun.Speed, 127, 132);   // at once 0.8 of the 160 km/h top speed
        EngineHost.Seconds(1.5f);
        // About 1.5 s later the boost has taken the car close to its top speed, and one charge is
        // used.
        Assert.InRange(CarRun.Speed, 155, 161);
        Assert.Equal("1", Text("BoostCount"));

        // Recharging: a second press does nothing.
        PointerHost.Click(GameObject.Find("BoostButton"));
        EngineHost.Frame();
        Assert.Equal("1", Text("BoostCount"));
        // Three seconds on, the boost is over and the speed is back at the 75 km/h cruise.
        EngineHost.Seconds(3);
        Assert.InRange(CarRun.Speed, 73, 77);
    }

    [Fact]
    public void RocketFlyingAheadBlastsWhatItHits()
    {
        CarRun.Driving(setup: () => Storage.SetByKey("sedan_Rocket_level", 2));
        // A 1 kg crate 40 m ahead, so a push from the blast shows as forward velocity above 1.
        var crate = CarRun.Block("Crate", At(40), Vector3.one);
        crate.AddComponent<Rigidbody>().mass = 1;
        PointerHost.Click(GameObject.Find("FireButton"));
        // Firing uses one of the two rockets at once.
        Assert.Equal("1", Text("RocketCount"));
        EngineHost.Seconds(0.8f);

        // Within 0.8 s the rocket has covered the 40 m. It has pushed the crate, it is gone from
        // the scene, and at least one pooled Explosion is active.
        Assert.True(crate.GetComponent<Rigidbody>().velocity.z > 1);
        Assert.Null(GameObject.Find("Rocket(Clone)"));
        Assert.Contains(ExplosionPool.Pool.GetComponentsInChildren<Explosion>(), e => e.gameObject.activeSelf);
    }

    [Fact]
    public void PickUpsTakenOnTouchOnlyWhenTheCarCanUseThem()
    {
        CarRun.Driving();
        // Coin and crystal get rigid bodies and the rest are trigger colliders, so both kinds of
        // contact are covered.
        GameObject PickUp(PickUpType type, float ahead, bool body)
        {
            var go = CarRun.Block(type.ToString(), At(ahead), Vector3.one);
            go.tag = "PickUp";
            go.AddComponent<PickUpObject>().pickUp = type;
            if (body) go.AddComponent<Rigidbody>();
            else go.GetComponent<BoxCollider>().isTrigger = true;
            return go;
        }
        // Spaced 5 m apart from 10 to 30 m ahead, all within reach in 1.5 s at cruise speed.
        var pickUps = new[] { PickUp(PickUpType.Coin, 10, true), PickUp(PickUpType.Crystal, 15, true), PickUp(PickUpType.Rocket, 20, false),
            PickUp(PickUpType.Nitro, 25, false), PickUp(PickUpType.Health, 30, false) };
        EngineHost.Seconds(1.5f);

        // The one coin pick-up is expected to give 5 coins, while the crystal gives 1.
        Assert.Equal(5, CoinsManager.Instance.GetCoinsCount());
        Assert.Equal(1, CrystalManager.Instance.GetCoinsCount());
        Assert.Equal("1", Text("RocketCount"));
        Assert.Equal("1", Text("BoostCount"));
        for (int i = 0; i < 4; i++) Assert.False(pickUps[i].activeSelf);
        Assert.True(pickUps[4].activeSelf);   // health is full: left on the road
        // Taking pick-ups leaves the cruise speed unchanged.
        Assert.InRange(CarRun.Speed, 73, 77);
    }

    [Fact]
    public void MineThenCrashDamageTheCar()
    {
        CarRun.Driving(setup: () => Storage.SetByKey("sedan_Health_level", 5));   // 80
        // A trigger tagged Mine, 5 m ahead, is removed on contact and takes 10 health, from 80 to
        // 70.
        var mine = CarRun.Block("Mine", At(5), Vector3.one);
        mine.tag = "Mine";
        mine.GetComponent<BoxCollider>().isTrigger = true;
        // A 6 × 4 wall 35 m ahead that stops the car.
        CarRun.Block("Wall", At(35), new Vector3(6, 4, 1));
        EngineHost.Seconds(0.5f);
        Assert.False(mine.activeSelf);
        Assert.Equal("70", Text("Health"));
        EngineHost.Seconds(1.5f);

        // 10 x impulse / normInpulse: 1000 kg stopped from 75 km/h is about 42.
        Assert.InRange(CarRun.Part<DamageSystem>().health, 26, 31);
        // The crash leaves the car damaged enough for the smoke particles to play.
        Assert.True(CarRun.Car.GetComponent<CarUI>().smokePart.isPlaying);
    }

    [Fact]
    public void DamageStatesFollowHealthThresholds()
    {
        CarRun.Driving(setup: () => Storage.SetByKey("sedan_Nitro_level", 1));
        var damage = CarRun.Part<DamageSystem>();
        var car = CarRun.Car;
        var controller = car.GetComponent<CarControllerTest>();
        // An impulse of 999 leaves health at the full 30, so a small knock does no damage.
        damage.OnCarCollision(999);
        Assert.Equal(30, damage.health);

        // From here health goes 30 → 20 → 10 → 5 → 0: each 5000 of impulse takes 10 and 2500 takes
        // 5.
        damage.OnCarCollision(5000);   // 20: minor
        // At minor damage the car swaps its Model for CrashModel.
        Assert.True(car.transform.Find("CrashModel").gameObject.activeSelf);
        Assert.False(car.transform.Find("Model").gameObject.activeSelf);
        damage.OnCarCollision(5000);   // 10: severe
        Assert.True(car.GetComponent<CarUI>().smokePart.isPlaying);
        damage.OnCarCollision(2500);   // 5: broken
        damage.OnCarCollision(5000);   // 0: destroyed
        // Destroyed: no torque, and a boost press does nothing, so BoostCount stays "1".
        Assert.Equal(0, controller.m_FullTorqueOverAllWheels);
        PointerHost.Click(GameObject.Find("BoostButton"));
        EngineHost.Frame();
        Assert.Equal("1", Text("BoostCount"));

        // AddHealth returns true and brings health to 8, broken again. Torque comes back at 4000,
        // and the boost works again, using the last charge, so the count shows empty.
        Assert.True(damage.AddHealth());   // 8: broken again, torque and boost back
        Assert.Equal(4000, controller.m_FullTorqueOverAllWheels);
        EngineHost.Frame();
        PointerHost.Click(GameObject.Find("BoostButton"));
        EngineHost.Frame();
        Assert.Equal("", Text("BoostCount"));
    }

    [Fact]
    public void StoppedByAWallTheBombCountsDownAndTheExplosionEndsTheRun()
    {
        CarRun.Driving();
        // A 6 × 2 wall 30 m ahead. By 1.4 s the car is stopped against it, and the bomb panel
        // shows without the car blowing up yet.
        CarRun.Block("Wall", At(30), new Vector3(6, 2, 1));
        EngineHost.Seconds(1.4f);
        Assert.True(GameObject.Find("BombTimerPanel").activeSelf);
        Assert.False(Wrecked);

        // Almost stopped: only the last 20% of the 3 s are left.
        EngineHost.Seconds(0.7f);
        Assert.True(Wrecked);
        // Once wrecked, the controller is off, the body is kinematic and the dashboard is gone.
        // The blast is a Gasoline explosion from the pool.
        Assert.False(CarRun.Car.GetComponent<CarControllerTest>().enabled);
        Assert.True(CarRun.Car.GetComponent<Rigidbody>().isKinematic);
        Assert.Null(GameObject.Find("DashBoard"));
        Assert.Contains(ExplosionPool.Pool.GetComponentsInChildren<Explosion>(), e => e.gameObject.activeSelf && e.explosionType == ExplosionType.Gasoline);
        // About 2 s after the blast, the lose panel shows.
        EngineHost.Seconds(2.1f);
        Assert.True(Panel("LosePanel_v2").activeSelf);
    }

    [Fact]
    public void BombCountdownLastsTheSkillsDelayAndStopsWhenFastAgain()
    {
        CarRun.Driving();
        var body = CarRun.Car.GetComponent<Rigidbody>();
        CarRun.Part<DamageSystem>().OnCarCollision(50000);   // destroyed: no torque
        body.velocity = CarRun.Car.transform.forward * 8;   // about 29 km/h: slow, not stopped
        // After 1 s the timer reads "2.00" of the 3 s countdown, so slow but moving counts down at
        // the full rate.
        EngineHost.Seconds(1);
        Assert.Equal("2.00", Text("BombTime"));
        // At 20 m/s (72 km/h) the car counts as fast again, and the panel goes within a frame.
        body.velocity = CarRun.Car.transform.forward * 20;
        EngineHost.Frame();
        Assert.Null(GameObject.Find("BombTimerPanel"));

        // Slowed again, the countdown starts over from the full 3 s: not wrecked at 2.9 s, wrecked
        // by 3.1 s.
        body.velocity = CarRun.Car.transform.forward * 8;
        EngineHost.Seconds(2.9f);
        Assert.False(Wrecked);
        EngineHost.Seconds(0.2f);
        Assert.True(Wrecked);
    }

    [Fact]
    public void FallingWhereTheRoadEndsBlowsTheCarUp()
    {
        CarRun.Driving();
        // Turns off every road piece more than 10 m ahead, so the car drives off the end.
        foreach (var road in Object.FindObjectsOfType<CenterLane3d>())
            if (road.transform.position.z > CarRun.Car.transform.position.z + 10) road.gameObject.SetActive(false);
        EngineHost.Seconds(1);
        Assert.False(Wrecked);
        // One second in, the car is not yet wrecked; after 2.5 s it has dropped below y -1 and
        // blown up.
        EngineHost.Seconds(1.5f);
        Assert.True(CarRun.Car.transform.position.y < -1);
        Assert.True(Wrecked);
    }

    [Fact]
    public void CombosDistanceAndScoreAddUp()
    {
        CarRun.Driving();
        // Three CrushTree events in a row make a combo of 3.
        for (int i = 0; i < 3; i++) TallyEvents.Instance.Run(Tally.CrushTree, 1);
        Assert.Equal("3", Text("ComboCount"));
        // 2.1 s with no further hit closes the combo: its panel goes and the bonus is banked.
        EngineHost.Seconds(2.1f);
        Assert.Null(GameObject.Find("Combo"));
        Assert.Equal(30, ComboManager.Instance.ComboBonus);   // comboCoeff 10 x 3 hits
        // The money bonus is 1 per hit.
        Assert.Equal(3, ComboManager.Instance.MoneyBonus);

        int distance = DistanceManager.Instance.GetDistance();
        Assert.InRange(distance, 20, 30);   // about 65 m in 3 s, shown in units of 3 m
        Assert.Equal(distance.ToString(), Text("Distance"));
        int endScore = -1;
        // The listener is registered before the death report so it catches the final score,
        // expected to be the distance plus the 30 combo bonus.
        TallyEvents.Instance.Register(Tally.EndScore, s => endScore = s);
        int coins = CoinsManager.Instance.GetCoinsCount();
        GameManager.Instance.ReportPlayerDeath();   // as the car's explosion ends the run
        Assert.Equal(distance + 30, endScore);

        EngineHost.Seconds(2.1f);   // the score screen
        // Gold for distance is a tenth of the distance, rounded; a distance of 22 gives 2.2,
        // rounded to 2.
        int distanceGold = Mathf.RoundToInt(distance * 0.1f);
        Assert.Equal("30", GameObject.Find("ScoreCombo").GetComponent<Text>().text);
        Assert.Equal(distanceGold.ToString(), GameObject.Find("GoldForDistance").GetComponent<Text>().text);
        // Total gold adds the combo's money bonus of 3, and the same total is added to the coins.
        Assert.Equal((3 + distanceGold).ToString(), GameObject.Find("TotalGold").GetComponent<Text>().text);
        Assert.Equal(coins + 3 + distanceGold, CoinsManager.Instance.GetCoinsCount());
    }

    [Fact]
    public void ComboChainsOnlyHitsWithinItsTime()
    {
        CarRun.Driving();
        // CarHit and BlastNPC, 1.5 s apart, chain into a combo of 2 worth 20. The later CrushTable
        // comes after that combo closed and adds nothing by itself.
        TallyEvents.Instance.Run(Tally.CarHit, 1);
        EngineHost.Seconds(1.5f);
        TallyEvents.Instance.Run(Tally.BlastNPC, 1);   // within 2 s: a combo of 2
        EngineHost.Seconds(2.1f);
        TallyEvents.Instance.Run(Tally.CrushTable, 1);
        EngineHost.Seconds(2.1f);                       // alone: no bonus
        Assert.Equal(20, ComboManager.Instance.ComboBonus);
    }

    [Fact]
    public void CamerasFollowTheCarFromTheChosenView()
    {
        // View 0 is expected to give a far clip of 200 and a camera 25 above the car, about 6
        // behind it, pitched down 70 degrees.
        CarRun.Start(setup: () => Storage.Set(KeysInt.CameraSettings, 0));
        var camera = Camera.main;
        Assert.Equal(200, camera.farClipPlane);
        Play.Drive();
        EngineHost.Seconds(1.5f);
        Vector3 offset = camera.transform.position - CarRun.Car.transform.position;
        Assert.InRange(offset.y, 24.9f, 25.1f);
        Assert.InRange(offset.z, -6.5f, -5.5f);
        Assert.Equal(70, camera.transform.eulerAngles.x, 1);

        // First launch: the random view stored and the one shown are the same.
        CarRun.Start();
        // A fresh start picks and stores a view. The shown far clip must match it: 200 for view 0,
        // 400 for any other.
        Assert.Equal(Storage.Get(KeysInt.CameraSettings) == 0 ? 200 : 400, Camera.main.farClipPlane);
    }

    [Fact]
    public void SoundSettingsAndMusicChoiceAreKept()
    {
        CarRun.Start();
        EngineHost.Frame();
        MenuManager.Instance.GotoSettingsMenu();
        // Sound at 30 is expected to give volume 0.3 on the sound manager's first AudioSource, and
        // music at 0 mutes the music source.
        SoundManager.Instance.OnSoundSlider(30);
        SoundManager.Instance.OnMusicSlider(0);
        var music = MusicPlayback.Instance.GetComponent<AudioSource>();
        Assert.True(music.mute);

        PointerHost.Click(GameObject.Find("OldMusic"));   // the two toggles are one choice
        Assert.False(GameObject.Find("KaslMusic").GetComponent<Toggle>().isOn);
        // The KaslMusic flag is stored as false; it is read with a default of true, so an unset
        // flag would not pass.
        Assert.False(Storage.Get(KeysBool.KaslMusic, true));
        // Within 0.7 s the music source has switched to the OldMusic clip.
        EngineHost.Seconds(0.7f);
        Assert.Equal("OldMusic", music.clip.name);

        // Restarting on the same stored prefs must show the volume, the mute and the OldMusic
        // choice as they were left.
        CarRun.Start(again: true);
        EngineHost.Frame();
        MenuManager.Instance.GotoSettingsMenu();
        EngineHost.Frame();
        Assert.Equal(0.3f, SoundManager.Instance.GetComponents<AudioSource>()[0].volume, 3);
        Assert.True(MusicPlayback.Instance.GetComponent<AudioSource>().mute);
        Assert.False(GameObject.Find("KaslMusic").GetComponent<Toggle>().isOn);
        Assert.True(GameObject.Find("OldMusic").GetComponent<Toggle>().isOn);
    }

    [Fact]
    public void SkillPointsBuySkillLevelsThatChangeTheRun()
    {
        CarRun.Start(setup: () => Storage.Set(KeysInt.SkillPoints, 3));
        // The Skills panel is turned on directly and given a frame to fill in its texts.
        Panel("Skills").SetActive(true);
        EngineHost.Frame();
        Assert.Equal("3", GameObject.Find("SkillPoints").GetComponent<Text>().text);
        PointerHost.Click(GameObject.Find("SkillBombTimer"));
        // The first level costs 1, leaving 2 for the second.
        PointerHost.Click(GameObject.Find("BuySkill"));
        PointerHost.Click(GameObject.Find("BuySkill"));   // costs 2, only 2 left: bought
        Assert.Equal("0", GameObject.Find("SkillPoints").GetComponent<Text>().text);
        Assert.False(GameObject.Find("BuySkill").GetComponent<Button>().interactable);
        // With no points left the buy button is off, and a further click leaves BombTimer_Level at
        // 2.
        PointerHost.Click(GameObject.Find("BuySkill"));
        Assert.Equal(2, Storage.GetByKey("BombTimer_Level", 0));

        // The bomb now waits 4 s.
        CarRun.Driving(again: true);
        CarRun.Part<DamageSystem>().OnCarCollision(50000);
        CarRun.Car.GetComponent<Rigidbody>().velocity = CarRun.Car.transform.forward * 8;
        EngineHost.Seconds(1);
        // One second into the 4 s wait, 3.00 is left. The 3 s default gave "2.00" in the earlier
        // test, so each level adds half a second.
        Assert.Equal("3.00", Text("BombTime"));
    }

    [Fact]
    public void PooledExplosionsGoBackToThePool()
    {
        CarRun.Start();
        for (int round = 0; round < 2; round++)
        {
            // In each round all ten explosions are active at once, and 2.1 s later all have gone
            // back, so the second round must find them available again.
            for (int i = 0; i < 10; i++) ExplosionPool.Pool.PlaceExplosion(ExplosionType.Regular, Vector3.zero);
            Assert.Equal(10, System.Array.FindAll(ExplosionPool.Pool.GetComponentsInChildren<Explosion>(), e => e.gameObject.activeSelf).Length);
            EngineHost.Seconds(2.1f);
        }
        Assert.Empty(System.Array.FindAll(ExplosionPool.Pool.GetComponentsInChildren<Explosion>(), e => e.gameObject.activeSelf));
    }

    [Fact]
    public void DemonstratedCarDrivesOutAndBlowsUpUnderTheNextCrate()
    {
        CarRun.Start();
        // Builds a container prefab by hand. Its 4 × 3 × 6 box collider is centred 1.5 up, so its
        // base sits at its origin, and the car spot, dust, doors and two door bodies are its
        // children.
        var crate = new GameObject("Crate", typeof(Container), typeof(BoxCollider));
        crate.GetComponent<BoxCollider>().size = new Vector3(4, 3, 6);
        crate.GetComponent<BoxCollider>().center = new Vector3(0, 1.5f, 0);
        var container = crate.GetComponent<Container>();
        container.carPosition = Scenes.Make("CarPosition", crate.transform).transform;
        container.dustEffect = Scenes.Make("Dust", crate.transform);
        container.doorExplosion = Scenes.Make("Doors", crate.transform);
        container.leftDoor = Scenes.Make("LeftDoor", crate.transform, typeof(Rigidbody)).GetComponent<Rigidbody>();
        container.rightDoor = Scenes.Make("RightDoor", crate.transform, typeof(Rigidbody)).GetComponent<Rigidbody>();
        // Ground level 100 and drop speed 50, against a drop point at y 110.
        container.groundLevel = 100;
        container.dropSpeed = 50;
        EngineHost.MakePrefab(crate);

        var demo = new GameObject("Demonstration", typeof(CarDemonstration)).GetComponent<CarDemonstration>();
        demo.containerPosition = Scenes.Make("DropFrom").transform;
        demo.containerPosition.position = new Vector3(0, 110, 0);
        demo.carPosition = demo.containerPosition;
        demo.containerPref = crate;
        demo.explosion = Scenes.Make("Blast");
        EngineHost.MakePrefab(demo.explosion);
        demo.buttonsPanel = Scenes.Make("Buttons");
        // Flat curves: constant acceleration of 10 and a zero path, so the model is expected to go
        // straight along z.
        demo.accelCurve = new AnimationCurve(new Keyframe(0, 10), new Keyframe(1, 10));
        demo.directionPath = new AnimationCurve(new Keyframe(0, 0), new Keyframe(1, 0));
        demo.speed = 1;
        var model = Scenes.Make("DemoModel");
        EngineHost.MakePrefab(model);

        // The buttons are hidden while a car is shown. After 2 s the model is about 10 out along
        // z, and the buttons are back.
        demo.ShowCar(model);
        Assert.False(demo.buttonsPanel.activeSelf);
        EngineHost.Seconds(2);
        var first = GameObject.Find("DemoModel(Clone)");
        Assert.InRange(first.transform.position.z, 9, 11);
        Assert.True(demo.buttonsPanel.activeSelf);

        // Showing again drops the next crate. Within 0.5 s the first model is gone and a Blast
        // clone is in the scene.
        demo.ShowCar(model);
        EngineHost.Seconds(0.5f);
        Assert.True(first == null);
        Assert.NotNull(GameObject.Find("Blast(Clone)"));
    }

    [Fact]
    public void BoxesARammedMoneyCarThrowsOutComeDownByTheCar()
    {
        // A fresh run for each load, Letter included, which fills in a letter of the HUD word.
        foreach (var load in new[] { PickUpType.Coin, PickUpType.Nitro, PickUpType.Rocket, PickUpType.Health, PickUpType.Letter })
        {
            CarRun.Driving();
            int coins = CoinsManager.Instance.GetCoinsCount();
            MoneyCarAt(CarRun.Car.transform.position + new Vector3(0, 0, 20), 3, load);   // 20 m ahead in the car's lane
            EngineHost.Seconds(5);   // the car runs into it, and on into what its hits throw out

            // Only top-level PickUpBox clones are counted, and at least one must have been taken,
            // which leaves it inactive.
            var boxes = EngineHost.SceneObjects.Where(g => g.name == "PickUpBox(Clone)" && g.transform.parent == null).ToList();
            Assert.Contains(boxes, b => !b.activeSelf);
            if (load == PickUpType.Coin) Assert.True(CoinsManager.Instance.GetCoinsCount() > coins);
            if (load == PickUpType.Nitro) Assert.NotEqual("", Text("BoostCount"));
            if (load == PickUpType.Rocket) Assert.NotEqual("", Text("RocketCount"));
            // A Letter counts once any slot of the word no longer shows an underscore.
            if (load == PickUpType.Letter)
                Assert.Contains(LetterQuestManager.Instance.hudWordDisplay.GetComponentsInChildren<Text>(true), t => t.text != "_");
        }
    }

    [Fact]
    public void AMoneyVanBlownUpAheadDropsItsMoneyInTheCarsWay()
    {
        CarRun.Driving(setup: () => Storage.SetByKey("sedan_Rocket_level", 1));
        int coins = CoinsManager.Instance.GetCoinsCount(), crystals = CrystalManager.Instance.GetCoinsCount();
        // The van is placed 30 m ahead in lane 3.
        NpcAt<MoneyVanExplode>(CarRun.Car.transform.position + new Vector3(0, 0, 30), 3);
        EngineHost.Seconds(0.5f);   // seen, it drives
        PointerHost.Click(GameObject.Find("FireButton"));
        EngineHost.Seconds(3);
        // Blown up: 1 coin for the blast, then 3 piles of 5 coins or 3 crystals, all taken on the way.
        Assert.True(CoinsManager.Instance.GetCoinsCount() == coins + 16 || CrystalManager.Instance.GetCoinsCount() == crystals + 3);
    }

    /// <summary>A money car sent off in the lane from there, as the lane stall does, with the load asked for.</summary>
    static GameObject MoneyCarAt(Vector3 at, int lane, PickUpType load)
    {
        // Calls Init again until the PickUpObject child carries the load asked for, each call
        // being taken to draw the load anew.
        var npc = NpcAt<MoneyCar>(at, lane);
        while (npc.GetComponentInChildren<PickUpObject>().pickUp != load) npc.GetComponent<MoneyCar>().Init();
        return npc;
    }

    /// <summary>A traffic car of the pool that has a T, sent off forward in the lane from there.</summary>
    static GameObject NpcAt<T>(Vector3 at, int lane)
    {
        GameObject npc;
        while ((npc = PoolManager.Pool.Place(at, false, 0)).GetComponent<T>() == null) PoolManager.Pool.Release(npc);
        // The segment index is (z + 25) / 10, truncated: z 30 gives 5.5, so segment 5.
        npc.GetComponent<NPCLifeCycle>().Init(RoadManager.Instance.Roads[0], (int)((at.z + 25) / 10), lane, false);
        return npc;
    }

    [Fact]
    public void TrafficPassesTheParkedCarAndItsDriveIn()
    {
        foreach (int seed in new[] { 8, 13, 15 })   // seeds whose traffic met the drive-in up the road's centre
        {
            Play.Start(seed: seed);
            // Runs the game from text lines, as a player would, with the output discarded.
            var commands = new Commands(System.IO.TextWriter.Null);
            // Gets through the consent and comic screens to the start menu, then waits there 5 s
            // while the traffic runs.
            foreach (string line in new[] { "seconds 3", "click Agree", "click HideComic", "seconds 3", "click Back", "seconds 5" })
                commands.Run(line);
            Assert.Equal(30, CarRun.Part<DamageSystem>().health);   // parked on the start menu, the traffic under way
            commands.Run("click Play");
            commands.Run("seconds 2");   // up the shoulder, past the traffic in the lanes
            // After the drive-in the controller is on and health is still a full 30, so no traffic
            // car hit the car on the way.
            Assert.True(CarRun.Car.GetComponent<CarControllerTest>().enabled);
            Assert.Equal(30, CarRun.Part<DamageSystem>().health);
        }
    }

    [Fact]
    public void AMoneyCarsRocketsBlownUpWithTheCarStillEndTheRunAtTheScoreScreen()
    {
        CarRun.Driving();
        CarRun.Block("Wall", At(30), new Vector3(6, 2, 1));
        EngineHost.Seconds(1.4f);   // stopped by the wall: the bomb counts down

        // A money car loaded with rockets comes by in the next lane as the bomb goes off.
        var npc = MoneyCarAt(new Vector3(1.775f, 0, CarRun.Car.transform.position.z - 6), 2, PickUpType.Rocket);
        EngineHost.Seconds(0.7f);
        Assert.True(Wrecked);
        // The money car is taken down with the blast, and the run still ends at the lose panel.
        Assert.False(npc.activeSelf);
        EngineHost.Seconds(2.1f);
        Assert.True(Panel("LosePanel_v2").activeSelf);
    }
}
