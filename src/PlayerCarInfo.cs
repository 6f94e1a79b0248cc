/*
 * Runtime record for one car, built by GarageCarData from its asset data, rarity and price. The
 * constructor copies prefabs and colour, looks up damage and slow-down coefficients by car size,
 * and builds the customisation, skill and parameter dictionaries. It then reads ownership from
 * Storage and applies the stored customisation without a car object. SetOwnership also writes
 * ownership to Storage; BuyCar additionally pays the price and logs an analytics event.
 */
using CarSkillCountersComponents;
using Firebase.Analytics;
using Firebase.Database;
using System.Collections.Generic;
using UnityEngine;

public class PlayerCarInfo
{
    public AchvType achvType { get; private set; }

    public bool hasAchv { get; private set; }

    public string id;

    public bool isCommon;
    public bool isOwned;
    public PriceBase price;

    public GameObject playPref;
    public GameObject garagePref;

    public Dictionary<CarSkillType, ICarSkill> carSkills;
    public Dictionary<CarParamType, ICarParamValue> carParams;
    public Dictionary<CustomisationType, CarCustomSettings> carCustomSettings;

    public float damageCoeff { get; private set; }

    public float slowDownCoeff { get; private set; }

    public int Rarity { get; private set; }

    public Color defaultColor;

    public PlayerCarInfo(PlayerCarData carData, int rarity, bool isCommon, PriceBase price, PlayerCarSizeSettings carSizeSettings)
    {
        this.id = carData.id;
        this.isCommon = isCommon;
        this.price = price;
        playPref = carData.car;
        garagePref = carData.carModel;
        hasAchv = false;
        Rarity = rarity;
        defaultColor = carData.defaultColor;

        // The size enum value indexes both coefficient arrays, so each needs one entry per size;
        // PlayerCarSizeSettings logs an error otherwise.
        var carSizeIndex = (int)carData.playerCarSize;
        damageCoeff = carSizeSettings.damageCoeff[carSizeIndex];
        slowDownCoeff = carSizeSettings.slowDownCoeff[carSizeIndex];

        // 10*20 = 200 max level
        int healthLevelDiff = 10;
        // The same 20-entry ladder is passed to all three skills.
        int[] priceLadder = new int[20] {300,300,300,300,300,300,300,300,300,300,300,300,300,300,300,300,300,300,300,300 };

        // dictionarys fill
        carCustomSettings = new Dictionary<CustomisationType, CarCustomSettings>
        {
            { CustomisationType.Color, new CarColorSettings(this.id, carData.decalMaterial, carData.defaultColor) },
            { CustomisationType.Decal, new CarDecalSettings(this.id, carData.decalMaterial) },
            { CustomisationType.Wheel, new CarWheelSettings(this.id) }
        };
        carSkills = new Dictionary<CarSkillType, ICarSkill>
        {
            { CarSkillType.Health, new CarHealthSkill(this.id, CarSkillType.Health, carData.startHealthLevel, carData.maxHealthLevel, healthLevelDiff, priceLadder) },
            { CarSkillType.Rocket, new CarSkill(this.id, CarSkillType.Rocket,0, carData.maxRocketLevel, 1, priceLadder) },
            { CarSkillType.Nitro, new CarSkill(this.id, CarSkillType.Nitro, 0, carData.maxNitroLevel, 1, priceLadder) }
        };
        int speedMin = 70;
        int speedMax = 110;

        int accellMin = 0;
        int accellMax = 20;
        carParams = new Dictionary<CarParamType, ICarParamValue>
        {
            { CarParamType.CruiseSpeed, new CarParam(speedMin, carData.cruiseSpeed, speedMax) },
            { CarParamType.Accelecation, new CarParam(accellMin, carData.acceleration, accellMax) },
            { CarParamType.Mass, new CarParam(accellMin, carData.mass, accellMax) }
        };

        LoadOwnershipInfo();
        ApplyCustomisation(null);
    }
    
    public void SetOwnership()
    {
        isOwned = true;
        Storage.SetCar(id);
    }

    public void BuyCar()
    {
        SetOwnership();
        price.Pay();
        FirebaseAnalytics.LogEvent("BuyCarForCrystals", new Parameter("carId", id));
    }

    public bool canAfford()
    {
        return price.CanAfford;
    }

    void LoadOwnershipInfo()
    {
        isOwned = Storage.GetCar(id);
    }

    public void ApplyCustomisation(GameObject car)
    {
        foreach (var customisation in carCustomSettings)
        {
            customisation.Value.ApplyCustomisation(car);
        }
    }

    public void CheckCustomisation()
    {
        foreach (var customisation in carCustomSettings)
        {
            customisation.Value.ReloadIndex();
        }
    }

    public void SetCustomIndex(CustomisationType customisation, int saveIndex)
    {
        var settings = carCustomSettings[customisation];
        // Whether the chosen index is owned is looked up in CarCustomManager and passed along with
        // it; the settings are then applied without a car object.
        settings.SetIndex(saveIndex, CarCustomManager.Instance.IsOwn(customisation, saveIndex));
        settings.ApplyCustomisation(null);
    }

    public int GetCustomIndex(CustomisationType customisation)
    {
        return carCustomSettings[customisation].GetSaveIndex();
    }

    /// <summary>
    /// Only this method sets hasAchv; until then GarageSelectorButton shows empty progress for this
    /// car.
    /// </summary>
    public void SetAchievent(AchvType achv)
    {
        hasAchv = true;
        achvType = achv;
    }
}
