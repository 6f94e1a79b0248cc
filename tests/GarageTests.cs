/*
 * Checks the garage, the shops, containers, places and offers on the main scene. Each test opens
 * the scene through GarageFixture's Open, which returns the prefs string that Open(prefs) later
 * reuses to see what was saved. Tests add money through the managers without a notice, press
 * buttons by name, and then read label texts, button states and Storage keys. Private state such
 * as the car array is reached by reflection.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static GarageFixture;

public class GarageTests
{
    static CoinsManager Coins => CoinsManager.Instance;
    static CrystalManager Crystals => CrystalManager.Instance;
    static ContainerManager Containers => ContainerManager.Instance;
    static GarageSelector Selector => Get<GarageSelector>("Garage");
    /// <summary>
    /// Opaque green, the colour a lit skill line takes; unlit lines are black.
    /// </summary>
    static readonly Color On = new Color(0, 1, 0, 1);

    [Fact]
    public void BrowsingShowsEachCarsSkillsParamsAndPrice()
    {
        Open();
        MenuManager.Instance.GotoGarageMenu();

        // The first car is given; health starts at level 3 of 5 more, rockets at 0 of 3.
        Assert.NotNull(Find("SelectCar"));
        Assert.Null(Find("BuyCar"));
        Assert.Equal("30", Text("HealthValue"));
        Assert.Equal("300", Text("HealthPrice"));
        Assert.Equal(On, Get<Image>("HealthLine2").color);
        Assert.Equal(Color.black, Get<Image>("HealthLine3").color);
        Assert.Null(Find("HealthLine8"));
        Assert.Equal("0", Text("RocketsValue"));
        Assert.Equal(On, Get<Image>("AccelerationLine0").color);
        Assert.Equal(Color.black, Get<Image>("AccelerationLine2").color);

        Click("NextCar");
        Assert.Equal("hatchback", Selector.GetSelectedCar().id);
        Assert.Equal("50", Text("CarPrice"));
        // A car that is not owned shows its skills locked and its upgrade button turned off.
        Assert.NotNull(Find("HealthLock"));
        Assert.False(Get<Button>("HealthUpgrade").interactable);

        // Index 4 selects a special car, whose progress shows as achievement progress and whose
        // customisation stays locked.
        Selector.GotoCarType(4);
        Assert.Equal("braketodie.zegato_money", Selector.GetSelectedCar().id);
        Assert.NotNull(Find("AchvProgress"));
        Assert.NotNull(Find("CustomisationLock"));
    }

    [Fact]
    public void CarIsBoughtForCrystalsOnlyWhenAffordable()
    {
        Open();
        MenuManager.Instance.GotoGarageMenu();
        Click("NextCar");

        Click("BuyCar");
        // With no crystals, the purchase opens the refusal pop-up, and Storage still marks the car
        // as unowned.
        Assert.Equal(GameMenu.NoCrystalsPopUp, MenuManager.Instance.CurrentMenu);
        Assert.False(Storage.GetCar("hatchback"));

        Crystals.Add(60, false);
        Click("BuyCar");
        Assert.True(Storage.GetCar("hatchback"));
        // The price shown was 50, so 60 crystals leave 10.
        Assert.Equal(10, Crystals.GetCoinsCount());
        Assert.NotNull(Find("SelectCar"));
        Assert.Equal("2 / 2", Text("CarCount0"));   // the given first car and this one
    }

    [Fact]
    public void SelectedCarIsTheCarAfterTheRestartWhileOwned()
    {
        string prefs = Open();
        MenuManager.Instance.GotoGarageMenu();
        GarageCarData.Instance.RegisterCarPurchase(GarageCarData.Instance.GetCarInfo("pickup"));
        // Index 2 is the pickup that was just registered. Selecting it saves the car index that
        // the reload reads.
        Selector.GotoIndex(2);

        Click("SelectCar");
        Reloaded();
        Assert.Equal("pickup", Selector.GetSelectedCar().id);

        // A saved car that is not owned gives way to the first car.
        Storage.Set(KeysInt.CarIndex, 3);
        Open(prefs);
        Assert.Equal("sedan", Selector.GetSelectedCar().id);
    }

    [Fact]
    public void HealthRocketsAndNitroAreUpgradedWithCoins()
    {
        Open();
        MenuManager.Instance.GotoGarageMenu();
        Coins.Add(1000, false);

        // Three upgrades from 1000 coins leave 100. Health cost the 300 shown before, and rockets
        // and nitro cost 600 together. The next health level is then out of reach.
        Click("HealthUpgrade");
        Click("RocketsUpgrade");
        Click("NitroUpgrade");
        Assert.Equal("40", Text("HealthValue"));
        Assert.Equal("1", Text("RocketsValue"));
        Assert.Equal("1", Text("NitroValue"));
        Assert.Equal(100, Coins.GetCoinsCount());
        // Skill levels are saved per car, under a key made of the car id and the skill name.
        Assert.Equal(1, Storage.GetByKey("sedan_Nitro_level", 0));
        Assert.False(Get<Button>("HealthUpgrade").interactable);

        // Back after an upgrade restarts the scene, the garage hidden and Start shown.
        Click("Back");
        Assert.Equal(GameMenu.Start, MenuManager.Instance.CurrentMenu);
        Reloaded();
        Assert.Equal(GameMenu.Start, MenuManager.Instance.CurrentMenu);
    }

    [Fact]
    public void OwnedColourDecalAndWheelsAreKeptOnTheCarAndPreviewsDropped()
    {
        string prefs = Open();
        MenuManager.Instance.GotoGarageMenu();
        var custom = CarCustomManager.Instance;
        custom.SetOwn(CustomisationType.Color, 0);
        custom.SetOwn(CustomisationType.Decal, 1);
        custom.SetOwn(CustomisationType.Wheel, 2);
        EngineHost.Run(5);   // the cars are placed a few a frame

        // Colour 0, decal 1 and wheel 2 were made owned, so picking them sets them on the car;
        // colour 1 is only previewed.
        Pick(CustomisationType.Color, 0);
        Pick(CustomisationType.Decal, 1);
        Pick(CustomisationType.Wheel, 2);
        Pick(CustomisationType.Color, 1);   // not owned: shown only
        var sedan = Find("sedanModel(Clone)");
        Assert.Equal("Wheel2", sedan.GetComponentInChildren<MeshFilter>().mesh.name);
        Assert.Equal(new Color(0, 1, 0, 1), DecalMaterial().GetColor("_Color"));   // the green one

        // Moving to the next car drops the unowned preview. The first car's decal material goes
        // back to the owned colour, asserted red, with decal 1.
        Click("NextCar");
        Assert.Equal(Color.red, DecalMaterial().GetColor("_Color"));
        Assert.Equal("Decal1", DecalMaterial().GetTexture("_DecalTex").name);

        // Reopening on the saved prefs shows that the owned choices were stored, including wheel
        // index 2.
        Open(prefs);
        Assert.Equal(Color.red, DecalMaterial().GetColor("_Color"));
        Assert.Equal(2, GarageCarData.Instance.GetCarInfo("sedan").GetCustomIndex(CustomisationType.Wheel));
    }

    [Fact]
    public void ContainersAreBoughtForCoinsOrInPacksForCrystals()
    {
        Open();
        Coins.Add(600, false);
        Crystals.Add(500, false);

        // One container costs 500 coins, so the second press finds only 100 and is refused. The
        // pack of five takes all 500 crystals, giving 1 + 5 = 6 containers.
        Click("BuyContainer");
        Click("BuyContainer");   // 100 coins left: refused
        Click("BuyContainerPack05");
        Assert.Equal(6, Containers.GetCoinsCount());
        Assert.Equal(100, Coins.GetCoinsCount());
        Assert.Equal(0, Crystals.GetCoinsCount());
        Assert.Equal("6", Text("ContainerCountText"));
    }

    [Fact]
    public void OpenedContainerArrivesWithThreeItemsRerollsOnceAndGrantsThemOnLeaving()
    {
        Open();
        var content = ContainerContentManager.Instance;
        // The first definition's pack is set to coins, crystals, coins and made the only
        // definition, so every container draws from it.
        content.containerArr.arr[0].pack = new[] { ContainerContent.Coins, ContainerContent.Crystals, ContainerContent.Coins };
        content.containerArr.arr = new[] { content.containerArr.arr[0] };
        // Two containers let OpenNext grant the first container's items and open the second.
        Containers.Add(2);
        Coins.Add(300, false);

        UnityEngine.EventSystems.PointerHost.Click(Find("OpenContainer"));   // no frame yet: the train is coming
        Assert.Equal(GameMenu.BuyContainer, MenuManager.Instance.CurrentMenu);
        // The three items are placed before the train arrives, and OpenNext stays off until it
        // does.
        Assert.Equal(3, Items().Length);
        Assert.False(Get<Button>("OpenNext").interactable);
        EngineHost.Seconds(2);   // the train arrives
        Assert.True(Get<Button>("Reroll").interactable);
        Assert.True(Get<Button>("OpenNext").interactable);

        var first = Items();
        Click("Reroll");
        EngineHost.Seconds(1);
        // The reroll cost 100 of the 300 coins and replaced all three items.
        Assert.Equal(200, Coins.GetCoinsCount());
        Assert.Equal(3, Items().Except(first).Count());
        Assert.False(Get<Button>("Reroll").interactable);   // once per container

        var kept = Items();
        int coins = Coins.GetCoinsCount(), crystals = Crystals.GetCoinsCount();
        Click("OpenNext");   // grants these and opens the last container
        Assert.Equal(coins + Shown(kept, "Coins"), Coins.GetCoinsCount());
        Assert.Equal(crystals + Shown(kept, "Crystals"), Crystals.GetCoinsCount());
        // Both containers are used up: the first by the opening press and the last by OpenNext.
        Assert.Equal(0, Containers.GetCoinsCount());
        EngineHost.Seconds(1);
        Assert.True(Get<Button>("Reroll").interactable);

        // Items left over from before the last opening are excluded, so last holds only the three
        // new items.
        var last = Items().Except(kept).ToArray();
        coins = Coins.GetCoinsCount();
        MenuManager.Instance.GoBack();
        EngineHost.Frame();
        // Leaving the menu grants the last container's items and removes them from the scene.
        Assert.Equal(coins + Shown(last, "Coins"), Coins.GetCoinsCount());
        Assert.Empty(Items().Intersect(last));
    }

    static CItemTextSetter[] Items() => Object.FindObjectsOfType<CItemTextSetter>();

    /// <summary>
    /// Sums the amount labels of the items whose object name starts with the kind. int.Parse throws
    /// if a label is not a plain number.
    /// </summary>
    static int Shown(CItemTextSetter[] items, string kind) =>
        items.Where(i => i.name.StartsWith(kind)).Sum(i => int.Parse(i.amountText.text));

    [Fact]
    public void OwnedCarsAndCustomisationsFromContainersAreDuplicatesPaidInCrystals()
    {
        string prefs = Open();
        var objects = ContainerContentManager.Instance.containerGameObjects;
        var parent = Find("ContainerArea").transform;
        GarageCarData.Instance.RegisterCarPurchase(GarageCarData.Instance.GetCarInfo("hatchback"));
        CarCustomManager.Instance.SetOwn(CustomisationType.Color, 4);   // the one colour of rarity 3

        var car = new CItemCar(0, objects.car);   // rarity 0 draws from the cars after the first
        var colour = new CItemColor(3, objects.color);
        var decal = new CItemDecal(2, objects.decal);
        // The hatchback was registered and colour 4 was made owned, so the car and the colour are
        // duplicates while decal 2 is new.
        Assert.True(car.IsAlreadyOwn && colour.IsAlreadyOwn && !decal.IsAlreadyOwn);
        var shown = car.Instantiate(parent, Vector3.zero);
        // A duplicate car is shown as 5 crystals.
        Assert.Equal("5", shown.GetComponent<CItemDublicate>().moneyText.text);
        Assert.True(colour.Instantiate(parent, Vector3.zero).GetComponent<CItemDublicate>().duplicateObj.activeSelf);
        Assert.False(decal.Instantiate(parent, Vector3.zero).GetComponent<CItemDublicate>().duplicateObj.activeSelf);

        car.ApplyItem();
        colour.ApplyItem();
        decal.ApplyItem();
        // Duplicates pay crystals instead of the item: 5 for the car and 8 for the colour. The new
        // decal becomes owned and is marked new, which lights its badge.
        Assert.Equal(5 + 8, Crystals.GetCoinsCount());
        Assert.True(CarCustomManager.Instance.IsNew(CustomisationType.Decal, 2));
        Assert.True(Get<CustomisationNewBadge>("Garage").newBadges[1].activeSelf);

        Open(prefs);
        // Reopening shows that decal 2 stayed owned and no other decal came with it; ClearNew then
        // drops the new mark.
        Assert.True(CarCustomManager.Instance.IsOwn(CustomisationType.Decal, 2));
        Assert.False(CarCustomManager.Instance.IsOwn(CustomisationType.Decal, 3));
        CarCustomManager.Instance.ClearNew();
        Assert.False(CarCustomManager.Instance.IsNew(CustomisationType.Decal, 2));
    }

    [Fact]
    public void CrystalsConvertToCoinsWhenThereAreEnough()
    {
        Open();
        Crystals.Add(110, false);
        MenuManager.Instance.GotoMoneyShopMenu();

        // 110 crystals convert, as 100 and then 10, into 2125 coins in all.
        Click("ConvertCrystals100");
        Click("ConvertCrystals10");
        Click("ConvertCrystals10");   // none left: nothing happens
        Assert.Equal(2125, Coins.GetCoinsCount());
        Assert.Equal(0, Crystals.GetCoinsCount());
    }

    [Fact]
    public void UpgradeShopBuysALevelWhenAffordable()
    {
        Open();
        Coins.Add(10300, false);
        MenuManager.Instance.GotoUpgradeShopMenu();
        EngineHost.Frame();

        // Ammo and Fugas together cost 10250 of the 10300 coins. Ammo's next level is priced at
        // 375, and Fugas, now at its last level, shows no price.
        Click("UpgradeAmmo");
        Click("UpgradeFugas");
        Assert.Equal(50, Coins.GetCoinsCount());
        Assert.Equal("375", Text("UpgradeAmmoPrice"));
        // The first level marker turns white once that level is bought.
        Assert.Equal(Color.white, Get<Image>("UpgradeAmmoLevel0").color);
        Assert.Null(Find("UpgradeFugasPrice"));   // the last level: no price
        Assert.Equal(1, Storage.GetByKey("Ammo_level", 0));

        Click("UpgradeAmmo");   // 375 is more than is left
        // With 50 coins the 375 level is refused, and the saved level stays at 1.
        Assert.Equal(1, UpgradeManager.Instance.GetItemLevel(Item.Ammo));
    }

    [Fact]
    public void PlacesOpenWithThePlayersLevelAndTheNewPlaceBadgeGoesOnceSeen()
    {
        string prefs = Open();
        // The badge marks winter as new while its lock stands; once the level rises and the scene
        // reopens, the badge is gone.
        Assert.NotNull(Find("WinterBadge"));
        MenuManager.Instance.GotoPlacesPanel();
        Assert.False(Get<Toggle>("Places_Winter").interactable);
        Assert.NotNull(Find("Places_WinterLock"));

        Storage.Set(KeysInt.Experience, 3000);   // level 4
        Open(prefs);
        Assert.Null(Find("WinterBadge"));
        MenuManager.Instance.GotoPlacesPanel();
        Assert.True(Get<Toggle>("Places_Winter").interactable);
        Assert.False(Get<Toggle>("Places_Summer").interactable);
    }

    [Fact]
    public void OfferButtonsShowTheFirstChoiceThatHolds()
    {
        Open();
        // The offer shows 500 coins still needed. With 500 coins added it turns into Buy, and once
        // a container is owned, Open takes its place.
        Assert.Equal("500", Text("OfferProgressText"));
        Coins.Add(500, false);
        Assert.NotNull(Find("OfferBuy"));
        Assert.Null(Find("OfferProgress"));
        Containers.Add(1);
        Assert.NotNull(Find("OfferOpen"));
        Assert.Null(Find("OfferBuy"));
        Assert.NotNull(Find("CarOfferNoLeft"));   // random cars are not on sale
        Assert.Null(Find("CarOfferBuy"));
    }

    [Fact]
    public void UpgradeRefundAndCarIndexResetHappenOnce()
    {
        string prefs = Play.Start();
        // Old upgrade levels, 10 coins and a saved car index of 1 are seeded before the first
        // open.
        Storage.SetByKey("Ammo_level", 2);
        Storage.SetByKey("Timer_level", 1);
        Storage.Set(KeysInt.CoinsCount, 10);
        Storage.Set(KeysInt.CarIndex, 1);

        Open(prefs);
        // The first open refunds 375 coins on top of the 10 held (385) and resets the car index to
        // 0. It also shows a notice, which CloseRefund closes.
        Assert.Equal("375", Text("RefundCoins"));
        Assert.Equal(385, Coins.GetCoinsCount());
        Assert.Equal(10, Crystals.GetCoinsCount());
        Assert.Equal(0, Storage.Get(KeysInt.CarIndex));
        Click("CloseRefund");
        Assert.Null(Find("RefundNotice"));
        Coins.Add(1, false);

        Storage.Set(KeysInt.CarIndex, 1);
        // A second open on the same prefs refunds nothing: coins are 385 plus the 1 added, no
        // notice appears, and the car index set again is kept.
        Open(prefs);
        Assert.Equal(386, Coins.GetCoinsCount());
        Assert.Null(Find("RefundNotice"));
        Assert.Equal(1, Storage.Get(KeysInt.CarIndex));
    }

    [Fact]
    public void RandomCarIsBoughtForCoinsShownUntilThePanelIsLeftAndASecondRefused()
    {
        Open();
        Coins.Add(1000, false);   // one car's price
        MenuManager.Instance.GotoGarageMenu();
        EngineHost.Frame();
        Click("BuyRandomCar");
        Assert.Equal(0, Coins.GetCoinsCount());
        // The first car is given, so two common cars are owned after the purchase.
        Assert.Equal(2, CarArray().commonCars.Count(c => Storage.GetCar(c.id)));
        Assert.Equal(GameMenu.BuyRandom, MenuManager.Instance.CurrentMenu);
        Assert.NotNull(Find("RandomCrate(Clone)"));

        EngineHost.Seconds(5);   // the crate drops, the car drives out, then the buttons show
        // Back removes the crate. The next press, with no coins left, opens the refusal pop-up and
        // adds no car.
        Click("Back");
        Assert.Null(Find("RandomCrate(Clone)"));
        Click("BuyRandomCar");
        Assert.Equal(GameMenu.NoMoneyPopUp, MenuManager.Instance.CurrentMenu);
        Assert.Equal(2, CarArray().commonCars.Count(c => Storage.GetCar(c.id)));
    }

    [Fact]
    public void PickedPlaceRestartsIntoItAndALockedOneIsRefused()
    {
        string prefs = Play.Start();
        Storage.Set(KeysInt.Experience, 3000);   // level 5: winter open, summer not
        // Under the rule PlayerLevel checks (500, then 100 more for each level), 500 + 600 + 700 +
        // 800 = 2600 reaches level 5, so 3000 is past it.
        Open(prefs);
        MenuManager.Instance.GotoPlacesPanel();
        // Summer is still locked, so pressing it leaves the places panel current and nothing
        // reloads.
        Click("Places_Summer");
        Assert.Equal(GameMenu.PlacesPanel, MenuManager.Instance.CurrentMenu);

        Click("Places_Winter");
        // Winter opens: the scene restarts into place index 1, which is also saved under
        // PlacesIndex.
        Reloaded();
        Assert.Equal(1, PlacesManager.Instance.placeIndex);
        Assert.Equal(1, Storage.Get(KeysInt.PlacesIndex, 0));
    }

    [Fact]
    public void VideoRerollRerollsTheOpenedContainerOnce()
    {
        Open();
        Containers.Add(1);
        Click("OpenContainer");
        EngineHost.Seconds(2);   // the train arrives
        // A local function that shadows the class's Shown and finds the item objects by their
        // clone names.
        Transform[] Shown() => Object.FindObjectsOfType<Transform>().Where(t => t.name.EndsWith("Item(Clone)")).ToArray();
        var first = Shown();
        Click("RerollForAd");
        EngineHost.Seconds(1);
        Assert.Equal(3, Shown().Except(first).Count());
        // Unity's overloaded == makes destroyed objects compare equal to null, so this shows the
        // reroll destroyed every first item.
        Assert.All(first, item => Assert.True(item == null));
        // The video reroll is offered once per container.
        Assert.False(Get<Button>("RerollForAd").interactable);
    }

    /// <summary>
    /// Reads GarageCarData's private carArray field by reflection. If the field is renamed,
    /// GetField returns null and the call throws.
    /// </summary>
    static PlayerCarArray CarArray() => (PlayerCarArray)typeof(GarageCarData)
        .GetField("carArray", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
        .GetValue(GarageCarData.Instance);

    /// <summary>
    /// The first common car's decal material, whose colour and texture show the sedan's current
    /// customisation.
    /// </summary>
    static Material DecalMaterial() => CarArray().commonCars[0].decalMaterial;

    /// <summary>Presses the item of that save index in its customisation tab.</summary>
    static void Pick(CustomisationType type, int saveIndex)
    {
        var menus = MenuManager.Instance;
        if (type == CustomisationType.Color) menus.GotoGarageColor();
        if (type == CustomisationType.Decal) menus.GotoGarageDecal();
        if (type == CustomisationType.Wheel) menus.GotoGarageWheel();
        var tab = Get<CarCustomiser>(type + "Items");
        // Child 0 of the tab content is not an item, so save index n sits at child n + 1.
        UnityEngine.EventSystems.PointerHost.Click(tab.content.GetChild(saveIndex + 1).gameObject);
    }
}
