// Scene 1, the garage area: currencies, the garage with its cars and customisation, containers and
// their train, the shop, the upgrade shop and the one-time jobs. The panels lie inactive under
// "GarageMenus" for MenuManager to show.
using System;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    static partial void Garage()
    {
        var menus = Make("GarageMenus").transform;
        // Every panel is created switched off under GarageMenus, for MenuManager to show.
        GameObject Panel(string name) { var p = Make(name, menus); p.SetActive(false); return p; }
        Text Label(string name, Transform parent) => Add<Text>(name, parent);
        // Returns n Images named name0 to name(n-1), under the given parent.
        Image[] Lines(string name, Transform parent, int n)
        {
            var lines = new Image[n];
            for (int i = 0; i < n; i++) lines[i] = Add<Image>(name + i, parent);
            return lines;
        }

        // Currencies; a gain shows the pop-up.
        var popUp = Prefab(Make("CurrencyPopUp", null, typeof(CurrencyPopUp)));
        popUp.GetComponent<CurrencyPopUp>().lifeTime = 1;
        CurrencyBase Balance(Type type)
        {
            // The created component is cast to CurrencyBase, so only types deriving from it can be
            // passed in. Each currency receives the shared pop-up and the menus root as its
            // parent.
            var currency = (CurrencyBase)Make(type.Name, null, type).GetComponent(type);
            currency.pref = popUp;
            currency.parent = menus;
            return currency;
        }
        Balance(typeof(CoinsManager));
        Balance(typeof(CrystalManager));
        var containers = (ContainerManager)Balance(typeof(ContainerManager));
        containers.price = 500;

        // Cars: two in each price bracket and two special ones. The car area gives the play car its parts.
        var playCar = PlayerCarPrefab;
        PlayerCarData Car(string id, PriceBracket bracket)
        {
            var model = Make(id + "Model");
            Make("Wheel", model.transform, typeof(MeshFilter));
            // Both colours on the Standard material start white. Every car gets its own material.
            var material = new Material(Shader.Find("Standard"));
            material.SetColor("_Color", Color.white);
            material.SetColor("_DecalCol", Color.white);
            var car = ScriptableObject.CreateInstance<PlayerCarData>();
            car.id = id;
            car.car = playCar;
            car.carModel = Prefab(model);
            car.defaultColor = Color.white;
            car.decalMaterial = material;
            // The modulo keeps the size within 0 to 2, the three entries that damageCoeff and
            // slowDownCoeff hold.
            car.playerCarSize = (PlayerCarSize)((int)bracket % 3);
            car.startHealthLevel = 3;
            car.maxHealthLevel = 5;
            car.maxRocketLevel = car.maxNitroLevel = 3;
            // With bracket value b, cruise speed is 75 + 8b, acceleration 6 + 3b and mass 14 - 2b.
            // For b = 2 that gives 91, 12 and 10, and the size wraps to 0 at b = 3.
            car.cruiseSpeed = 75 + 8 * (int)bracket;
            car.acceleration = 6 + 3 * (int)bracket;
            car.mass = 14 - 2 * (int)bracket;
            car.priceBracket = bracket;
            return car;
        }
        var carArray = ScriptableObject.CreateInstance<PlayerCarArray>();
        carArray.commonCars = new[] {
            Car("sedan", PriceBracket.Price_0), Car("hatchback", PriceBracket.Price_0),
            Car("pickup", PriceBracket.Price_1), Car("van", PriceBracket.Price_1),
            Car("coupe", PriceBracket.Price_2), Car("suv", PriceBracket.Price_2),
            Car("sport", PriceBracket.Price_3), Car("muscle", PriceBracket.Price_3) };
        carArray.specialCars = new[] {
            Car("braketodie.zegato_money", PriceBracket.Price_4_Achievement), Car("tank", PriceBracket.Price_4_Achievement) };
        var sizes = ScriptableObject.CreateInstance<PlayerCarSizeSettings>();
        sizes.damageCoeff = new[] { 1.2f, 1f, 0.8f };
        sizes.slowDownCoeff = new[] { 1.2f, 1f, 0.8f };

        // The garage.
        var garage = Make("Garage", null, typeof(MaterialDefaultsSetter), typeof(CarCustomManager), typeof(GarageCarData),
            typeof(GarageSelector), typeof(GarageSelectorButton), typeof(GarageBuy), typeof(GarageBuyRandom),
            typeof(GarageCarPlacement), typeof(GarageCarPosition), typeof(GarageCarCounter), typeof(CustomisationNewBadge),
            typeof(OneTimeCarIndexReset), typeof(GarageData), typeof(GarageUI), typeof(GarageManager), typeof(CarDemonstration));
        var carData = garage.GetComponent<GarageCarData>();
        carData.carSizeSettings = sizes;
        Serialized(carData, "carArray", carArray);
        // Five prices, all in crystals, doubling from 50 to 400 and then jumping to 1000.
        Serialized(carData, "priceBrackets", new[] {
            new Price { amount = 50, currency = Currency.Crystals }, new Price { amount = 100, currency = Currency.Crystals },
            new Price { amount = 200, currency = Currency.Crystals }, new Price { amount = 400, currency = Currency.Crystals },
            new Price { amount = 1000, currency = Currency.Crystals } });
        garage.GetComponent<GarageCarPlacement>().parkingTransform = Make("Parking").transform;
        var position = garage.GetComponent<GarageCarPosition>();
        position.carBaseTransform = Make("CarBase").transform;
        position.carBaseTransform.position = new Vector3(100, 0, 0);
        position.specialCarBaseTransform = Make("SpecialCarBase").transform;
        // Works out to x = 85.234267, to the left of the common base at x = 100.
        position.specialCarBaseTransform.position = new Vector3(100 - 14.765733f, 0, 0);
        var counter = garage.GetComponent<GarageCarCounter>();
        counter.carCounterText = new Text[5];
        // Five counter labels, CarCount0 to CarCount4, directly under the menus root.
        for (int i = 0; i < 5; i++) counter.carCounterText[i] = Label("CarCount" + i, menus);

        var garagePanel = Panel("GaragePanel").transform;
        var selector = garage.GetComponent<GarageSelector>();
        Button("NextCar", garagePanel, selector.SelectNextCar);
        Button("PrivCar", garagePanel, selector.SelectPrivCar);
        selector.customisatonMenuLock = Make("CustomisationLock", garagePanel);
        var selectorButton = garage.GetComponent<GarageSelectorButton>();
        // The select button and the price tag on the buy button both hang off the garage panel.
        selectorButton.selectButton = Button("SelectCar", garagePanel, selector.SelectCurrent).gameObject;
        var buy = Button("BuyCar", garagePanel, garage.GetComponent<GarageBuy>().BuySelected);
        selectorButton.buyButtonPrice = buy.gameObject.AddComponent<SetPrice>();
        selectorButton.buyButtonPrice.priceText = Label("CarPrice", buy.transform);
        selectorButton.achivProgress = Label("AchvProgress", garagePanel).gameObject;

        var upgradeTab = Panel("GarageUpgrade").transform;
        CarSkillUI Skill(string name)
        {
            // Each skill row has an upgrade button wired to its own UpgradeSkill, plus ten level
            // marks, green when on and black when off.
            var skill = Add<CarSkillUI>(name, upgradeTab);
            skill.upgradeButton = Button(name + "Upgrade", skill.transform, skill.UpgradeSkill);
            skill.priceText = Label(name + "Price", skill.transform);
            skill.coinsObj = Make(name + "Coins", skill.transform);
            skill.valueText = Label(name + "Value", skill.transform);
            skill.descrText = Label(name + "Descr", skill.transform);
            skill.lockObj = Make(name + "Lock", skill.transform);
            skill.levelLine = Lines(name + "Line", skill.transform, 10);
            skill.onColor = new Color(0, 1, 0, 1);
            skill.offColor = Color.black;
            return skill;
        }
        selector.carSkillHealthUI = Skill("Health");
        selector.carSkillRocketUI = Skill("Rockets");
        selector.carSkillNitroUI = Skill("Nitro");
        CarParamUI Param(string name)
        {
            // Parameter rows only display: a description and five level marks.
            var param = Add<CarParamUI>(name, upgradeTab);
            param.descrText = Label(name + "Descr", param.transform);
            param.levelLine = Lines(name + "Line", param.transform, 5);
            param.onColor = new Color(0, 1, 0, 1);
            param.offColor = Color.black;
            return param;
        }
        selector.carParamCruiseSpeedUI = Param("CruiseSpeed");
        selector.carParamAccelerationUI = Param("Acceleration");
        selector.carParamMassUI = Param("Mass");

        // Customisation: colours, decals and wheels in four rarities, and a tab for each.
        var custom = garage.GetComponent<CarCustomManager>();
        // Four colour groups, one per rarity. The first holds both red and green.
        custom.colors = new[] {
            new CarCustomManager.ColorGroup { colors = new[] { Color.red, new Color(0, 1, 0, 1) } },
            new CarCustomManager.ColorGroup { colors = new[] { Color.blue } },
            new CarCustomManager.ColorGroup { colors = new[] { new Color(1, 1, 0, 1) } },
            new CarCustomManager.ColorGroup { colors = new[] { Color.black } } };
        custom.decals = new CarCustomManager.DecalGroup[4];
        custom.wheels = new CarCustomManager.WheelGroup[4];
        for (int i = 0; i < 4; i++)
        {
            // Each rarity gets one decal, a 2 by 2 texture named by its index, and one wheel mesh,
            // also named by index.
            custom.decals[i] = new CarCustomManager.DecalGroup { decals = new[] {
                new CarDecalCustomisation { decal = new Texture2D(2, 2) { name = "Decal" + i }, decalColor = Color.white } } };
            custom.wheels[i] = new CarCustomManager.WheelGroup { wheels = new[] {
                new CarWheelCustomisation { wheelMesh = new Mesh { name = "Wheel" + i } } } };
        }
        // One item template with Lock, New and Selected marks. It is turned into a prefab and
        // becomes each customiser's itemPref.
        var item = Add<Image>("CustomItem").gameObject;
        item.AddComponent<Button>();
        foreach (var mark in new[] { "Lock", "New", "Selected" }) Make(mark, item.transform);
        Prefab(item);
        var badges = garage.GetComponent<CustomisationNewBadge>();
        // One order runs through the loop: colour, decal, wheel. It names each panel
        // ("GarageColor") and pairs each customiser with its badge at the same index.
        badges.customisationType = new[] { CustomisationType.Color, CustomisationType.Decal, CustomisationType.Wheel };
        badges.newBadges = new GameObject[3];
        selector.carCustomisers = new CarCustomiser[3];
        for (int i = 0; i < 3; i++)
        {
            var type = badges.customisationType[i];
            var customiser = Add<CarCustomiser>(type + "Items", Panel("Garage" + type).transform);
            customiser.type = type;
            // Items are added under the customiser's own object.
            customiser.content = customiser.transform;
            customiser.itemPref = item.GetComponent<Button>();
            selector.carCustomisers[i] = customiser;
            badges.newBadges[i] = Make(type + "NewBadge", garagePanel);
            badges.newBadges[i].SetActive(false);
        }

        // Containers: buying, the count, and opening on the train.
        var start = Make("StartButtons", menus).transform;
        Button("BuyContainer", start, containers.BuyContiner);
        Button("BuyContainerPack05", start, containers.BuyContainerPack05);
        Button("OpenContainer", start, containers.OpenContainer);
        var count = Add<ContainerCountDisplay>("ContainerCount", start);
        count.containerCountHolder = count.gameObject;
        count.skillsCount = Label("ContainerCountText", count.transform);
        var offer = Add<ContainerConditionalButton>("ContainerOffer", start);
        offer.openCont = Make("OfferOpen", offer.transform);
        offer.buyCont = Make("OfferBuy", offer.transform);
        offer.buyContProgress = Make("OfferProgress", offer.transform);
        offer.buyContNoLeft = Make("OfferNoLeft", offer.transform);
        offer.buyContProgressText = Label("OfferProgressText", offer.buyContProgress.transform);
        var carOffer = Add<CarConditionalButton>("CarOffer", start);
        carOffer.buyCar = Make("CarOfferBuy", carOffer.transform);
        carOffer.buyCarProgress = Make("CarOfferProgress", carOffer.transform);
        carOffer.buyCarNoLeft = Make("CarOfferNoLeft", carOffer.transform);
        carOffer.buyCarProgressText = Label("CarOfferProgressText", carOffer.buyCarProgress.transform);

        T ItemPrefab<T>(string name) where T : Component
        {
            var go = Make(name, null, typeof(T));
            // Only components deriving from CItemDublicate get the hidden Duplicate child and its
            // money label. Prefab is applied after that child exists.
            if (go.GetComponent<T>() is CItemDublicate dublicate)
            {
                dublicate.duplicateObj = Make("Duplicate", go.transform);
                dublicate.duplicateObj.SetActive(false);
                dublicate.moneyText = Label("DuplicateMoney", dublicate.duplicateObj.transform);
            }
            Prefab(go);
            return go.GetComponent<T>();
        }
        var contents = ScriptableObject.CreateInstance<ContainerGameObjects>();
        var carItem = ItemPrefab<CItemCarSetter>("CarItem");
        carItem.position = carItem.transform;
        contents.car = carItem.gameObject;
        var wheelItem = ItemPrefab<CItemWheelSetter>("WheelItem");
        wheelItem.wheelMeshFilter = wheelItem.gameObject.AddComponent<MeshFilter>();
        contents.wheel = wheelItem.gameObject;
        var decalItem = ItemPrefab<CItemDecalSetter>("DecalItem");
        decalItem.meshRenderer = decalItem.gameObject.AddComponent<MeshRenderer>();
        contents.decal = decalItem.gameObject;
        var colorItem = ItemPrefab<CItemColorSetter>("ColorItem");
        colorItem.gameObject.AddComponent<MeshRenderer>();
        // The colour item's colorObj is the item object itself.
        colorItem.colorObj = colorItem.gameObject;
        contents.color = colorItem.gameObject;
        GameObject TextItem(string name)
        {
            var text = ItemPrefab<CItemTextSetter>(name);
            text.amountText = Label(name + "Amount", text.transform);
            return text.gameObject;
        }
        contents.coin = TextItem("CoinsItem");
        contents.crystal = TextItem("CrystalsItem");
        contents.skill = TextItem("SkillPointsItem");

        ContainerPack Pack(params ContainerContent[] pack)
        {
            var p = ScriptableObject.CreateInstance<ContainerPack>();
            p.pack = pack;
            // Every pack shares one rarity table. The four tiers weigh 60, 25, 10 and 5 (total
            // 100), and each tier's coin and crystal range doubles the previous one, e.g. coins
            // 100–200 up to 800–1600.
            p.rarity = new RarityProbability {
                distribution = new[] { 60, 25, 10, 5 },
                coinsAmount = new[] { new Vector2(100, 200), new Vector2(200, 400), new Vector2(400, 800), new Vector2(800, 1600) },
                crystalsAmount = new[] { new Vector2(5, 10), new Vector2(10, 20), new Vector2(20, 40), new Vector2(40, 80) },
                skillsAmount = new[] { new Vector2(1, 2), new Vector2(1, 3), new Vector2(2, 4), new Vector2(3, 6) } };
            return p;
        }
        var packs = ScriptableObject.CreateInstance<ContainerPackArr>();
        // Three packs, each holding three kinds of content.
        packs.arr = new[] {
            Pack(ContainerContent.Car, ContainerContent.Color, ContainerContent.Coins),
            Pack(ContainerContent.Decal, ContainerContent.Wheels, ContainerContent.Crystals),
            Pack(ContainerContent.Coins, ContainerContent.Color, ContainerContent.SkillPoint) };

        var content = Add<ContainerContentManager>("ContainerContentManager");
        content.containerArr = packs;
        content.containerGameObjects = contents;
        content.trainContainerDisplay = Add<TrainContainerDisplay>("ContainerArea");
        // The train display sits 200 m behind the origin on z.
        content.trainContainerDisplay.transform.position = new Vector3(0, 0, -200);
        content.rerollPrice = 100;
        // The same explosion prefab is later handed to CarDemonstration.
        content.expsosionPrefab = Prefab(Make("RerollExplosion"));
        content.garageSelector = selector;
        content.posDelta = 2;
        var opened = Panel("BuyContainerPanel").transform;
        content.rerollButton = Button("Reroll", opened, content.Reroll);
        content.rerollForAd = Button("RerollForAd", opened, One<AdManager>().ShowRewardedAdForContainerReroll);
        content.openNextButton = Button("OpenNext", opened, () => content.OpenAnother());
        Button("ContainerOk", opened, content.OkButtonClick);

        // The random car for coins: GarageManager buys a common car not owned yet (its ownership in
        // GarageData, GarageUI the shown one) and CarDemonstration drops it in a crate in the BuyRandom panel.
        garage.GetComponent<GarageData>().cars = carArray.commonCars;
        var garageUI = garage.GetComponent<GarageUI>();
        garageUI.enabled = false;   // GarageSelector browses; its Start would ask GarageCarData before GameManager loads it
        garageUI.buyCurButton = Make("BuyCurrent", garage.transform, typeof(Image));
        garageUI.buyCurButtonText = Label("BuyCurrentPrice", garageUI.buyCurButton.transform);
        garageUI.buyCurButton.SetActive(false);   // the shown car, the first, is owned
        garageUI.selectCurButton = Make("SelectCurrent", garage.transform);
        var buyRandom = Make("BuyRandomCar", garagePanel, typeof(Image), typeof(Button), typeof(BuyRandomCarButtonManager))
            .GetComponent<BuyRandomCarButtonManager>();
        buyRandom.buyRandomButton = buyRandom.GetComponent<Button>();
        buyRandom.buyRandomButton.onClick.AddListener(buyRandom.OnBuyRandomCarClick);
        buyRandom.bgImage = buyRandom.GetComponent<Image>();
        buyRandom.canBuyColor = new Color(0, 1, 0, 1);
        buyRandom.notBuyColor = Color.black;
        var crate = Add<Container>("RandomCrate");
        crate.carPosition = crate.transform;
        crate.dustEffect = Make("CrateDust", crate.transform);
        crate.doorExplosion = Make("CrateDoorsBlast", crate.transform);
        crate.dustEffect.SetActive(false);
        crate.doorExplosion.SetActive(false);
        crate.leftDoor = Add<Rigidbody>("LeftDoor", crate.transform);
        crate.rightDoor = Add<Rigidbody>("RightDoor", crate.transform);
        // Both doors start kinematic. v1 and v2 mirror each other across x.
        crate.leftDoor.isKinematic = crate.rightDoor.isKinematic = true;
        crate.v1 = new Vector3(-3, 2, 0);
        crate.v2 = new Vector3(3, 2, 0);
        crate.dustLevel = 2;
        crate.dropSpeed = 10;
        crate.doorsDelay = 0.3f;
        var demo = garage.GetComponent<GarageManager>().carDemonstration = garage.GetComponent<CarDemonstration>();
        // The crate becomes a prefab only after its doors and effects are set up. The drop point
        // is also the car's spot, 15 m up at z = -300.
        demo.containerPref = Prefab(crate.gameObject);
        demo.containerPosition = demo.carPosition = Make("RandomCrateDrop").transform;
        demo.containerPosition.position = new Vector3(0, 15, -300);
        demo.explosion = content.expsosionPrefab;
        demo.accelCurve = new AnimationCurve(new Keyframe(0, 0), new Keyframe(1, 8));
        // The direction path rises to 30 at time 2, while the acceleration curve rises to 8 at
        // time 1.
        demo.directionPath = new AnimationCurve(new Keyframe(0, 0), new Keyframe(2, 30));
        demo.speed = 1;
        demo.carDelay = 0.5f;
        demo.buttonsPanel = Make("RandomCarButtons", Panel("BuyRandomPanel").transform);
        // The lambda reads MenuManager.Instance at click time rather than when the scene is built.
        Button("Back", demo.buttonsPanel.transform, () => MenuManager.Instance.GoBack());

        // The shop: crystal packs from the store, no ads, crystals to coins.
        var shopPanel = Panel("ShopPanel");
        var shopUI = shopPanel.AddComponent<ShopUI>();
        shopUI.moneyContentRoot = Make("Packs", shopPanel.transform).transform;
        var pack = Add<ShopItemUI>("PackItem");
        pack.gameObject.AddComponent<Button>();
        pack.titleText = Label("PackTitle", pack.transform);
        pack.priceText = Label("PackPrice", pack.transform);
        pack.nominalText = Label("PackNominal", pack.transform);
        pack.bonusText = Label("PackBonus", pack.transform);
        pack.valueText = Label("PackValue", pack.transform);
        // The pack row, with its five labels and its button, becomes the template for the store's
        // packs.
        shopUI.packItemPref = Prefab(pack.gameObject);
        shopUI.noAdsGameObject = Make("NoAds", shopPanel.transform);
        shopUI.noAdsPrice = Label("NoAdsPrice", shopUI.noAdsGameObject.transform);
        shopUI.thankYouPanel = Make("ThankYou", shopPanel.transform);
        var shop = Add<ShopManager>("ShopManager");
        shop.shopUI = shopUI;
        // The no-ads button sits inside the no-ads block, so it is hidden whenever the block is.
        Button("BuyNoAds", shopUI.noAdsGameObject.transform, shop.BuyNoAds);
        Button("ConvertCrystals10", shopPanel.transform, shop.ConvertCrystalsToCoins10);
        Button("ConvertCrystals100", shopPanel.transform, shop.ConvertCrystalsToCoins100);

        // The upgrade shop: one button per item, with a mark per level.
        Make("UpgradeManager", null, typeof(UpgradeManager));
        var upgradePanel = Panel("UpgradePanel").transform;
        foreach (Item upgrade in Enum.GetValues(typeof(Item)))
        {
            // One row per Item value. ui.item tells each row which upgrade it represents.
            var ui = Make("Upgrade" + upgrade, upgradePanel, typeof(Button), typeof(UpgradeItemUI)).GetComponent<UpgradeItemUI>();
            ui.item = upgrade;
            ui.price = Label("Upgrade" + upgrade + "Price", ui.transform).gameObject;
            ui.itemCount = Make("Upgrade" + upgrade + "Levels", ui.transform).transform;
            // Ten marks under each row's Levels child. The returned array is not kept.
            Lines("Upgrade" + upgrade + "Level", ui.itemCount, 10);
        }

        // One-time jobs of an update: the upgrade refund (with its notice) and the car index reset.
        var refund = Add<OneTimeUpgradeRefund>("UpgradeRefund");
        refund.refundNotice = Make("RefundNotice", menus);
        // The notice starts hidden, and its close button calls CloseNotice.
        refund.refundNotice.SetActive(false);
        refund.coinsRefund = Label("RefundCoins", refund.refundNotice.transform);
        refund.crystalRefund = Label("RefundCrystals", refund.refundNotice.transform);
        Button("CloseRefund", refund.refundNotice.transform, refund.CloseNotice);

        // Places: a toggle each (-1 a random one) restarts into it; those locked by level stay inert. The new-place badge.
        var places = Panel("PlacesPanel").transform;
        // Fetched once, then captured by every toggle's listener.
        var placeButtons = One<ButtonManager>();
        foreach (var (name, index) in new[] { ("Places_Random", -1), ("Places_Grass", 0), ("Places_Winter", 1), ("Places_Summer", 2), ("Places_Retro", 3) })
        {
            var toggle = Add<Toggle>(name, places);
            // The listener acts only when a toggle turns on, and index is that toggle's own value,
            // -1 for the random place.
            toggle.onValueChanged.AddListener(on => { if (on) placeButtons.SelectPlacePress(index); });
            // Only toggle names that parse as a LockedContent member get a lock UI and lock image.
            if (!Enum.TryParse(name, out LockedContent locked)) continue;
            var lockUI = toggle.gameObject.AddComponent<LockContentUI>();
            lockUI.content = locked;
            lockUI.toggle = toggle;
            lockUI.lockImage = Make(locked + "Lock", lockUI.transform);
        }
        // The new-place badge sits under a PlacesButton that is created here under the start
        // buttons.
        Make("WinterBadge", Make("PlacesButton", start).transform, typeof(NewBadge));

        // The two shortage pop-ups are empty, inactive panels that MenuManager can show by name.
        Panel("NoCrystalsPopUp");
        Panel("NoMoneyPopUp");
    }
}
