/*
 * Builds the garage car catalogue from the serialized PlayerCarArray. Common cars are grouped by
 * their own price bracket and special cars all go into the achievement bracket; each becomes a
 * PlayerCarInfo stored both by id and in a per-rarity list. Awake must run before Init, since it
 * sets the rarity count from priceBrackets and the common and total car counts. Init loads the
 * data, fills GarageCarCounter and sets up the selector. PlaceGarageCars later flattens the lists
 * in rarity order for placement, once only. Purchases mark the car owned and bump the counter.
 */
using System.Collections.Generic;
using UnityEngine;

public class GarageCarData : MonoBehaviour
{
    public PlayerCarSizeSettings carSizeSettings;
    public static GarageCarData Instance;

    GarageSelector garageSelector;
    GarageBuyRandom buyRandom;
    
    [SerializeField]
    PlayerCarArray carArray;

    [SerializeField]
    Price[] priceBrackets;
    
    // index as string
    Dictionary<string, PlayerCarInfo> carInfoDict;
    
    // index as int to divide to groups
    List<PlayerCarInfo>[] carInfoRarityArray;
    
    int maxCommonCars;
    int maxCars;
    
    bool isGarageFilled;
    int maxRarity;

    void Awake()
    {
        Instance = this;
        garageSelector = GetComponent<GarageSelector>();
        buyRandom = GetComponent<GarageBuyRandom>();
        isGarageFilled = false;

        // Each price bracket is one rarity, so every bracket value used as an index must be below
        // this length.
        maxRarity = priceBrackets.Length;
        maxCommonCars = carArray.commonCars.Length;
        maxCars = maxCommonCars + carArray.specialCars.Length;
    }

    public void Init()
    {
        Debug.Log("GarageCarData init");
        LoadCarData();
        InitButtonSelector();
    }

    /// <summary>
    /// Order matters: lists must exist before loading, and counts are taken after the first car is
    /// forced owned, so that first car is counted from the first launch on.
    /// </summary>
    void LoadCarData()
    {
        InitDataCointainers();
        LoadCarList(carArray.commonCars, true);
        LoadCarList(carArray.specialCars, false);
        SetUpFirstCar();
        InitCarCounter();
    }

    void InitCarCounter()
    {
        int[] carCounts = new int[maxRarity];
        int[] maxCount = new int[maxRarity];
        for (int rarity = 0; rarity < maxRarity; rarity++)
        {
            maxCount[rarity] = carInfoRarityArray[rarity].Count;

            for(int i = 0; i < maxCount[rarity]; i++)
            {
                if (carInfoRarityArray[rarity][i].isOwned)
                {
                    carCounts[rarity]++;
                }
            }
        }
        GarageCarCounter.Instance.Init(maxRarity, carCounts, maxCount);

    }

    void InitDataCointainers()
    {
        carInfoDict = new Dictionary<string, PlayerCarInfo>();
        carInfoRarityArray = new List<PlayerCarInfo>[maxRarity];
        for (int i = 0; i < maxRarity; i++)
        {
            carInfoRarityArray[i] = new List<PlayerCarInfo>();
        }
    }

    void LoadCarList(PlayerCarData[] carDataArr, bool isCommon)
    {
        Debug.Log("Loading car list");
        for (int i = 0; i < carDataArr.Length; i++)
        {
            AssignCarData(carDataArr[i], isCommon);
        }
    }

    void AssignCarData(PlayerCarData data, bool isCommon)
    {
        // Special cars ignore their own bracket; Price_4_Achievement must be a valid index into
        // priceBrackets.
        int rarity = isCommon ? (int)data.priceBracket : (int)PriceBracket.Price_4_Achievement;
        Price priceRarity = priceBrackets[rarity];
        MaterialDefaultsSetter.Instance.AddMaterial(data.decalMaterial);
        PlayerCarInfo carInfo = new PlayerCarInfo(data, rarity, isCommon, PriceBase.Price(priceRarity), carSizeSettings);

        // A duplicate id overwrites the dictionary entry but still adds a second list entry.
        carInfoDict[data.id] = carInfo;
        carInfoRarityArray[rarity].Add(carInfo);
    }

    /// <summary>
    /// Walks a flat index across the rarity lists in order. Example with list sizes 3 and 2: index
    /// 4 moves i up to 3, which fills rarity 0, so index becomes 1 and i restarts in rarity 1,
    /// returning its element 1.
    /// </summary>
    public PlayerCarInfo GetCarInfo(int index)
    {
        int rarity = 0;
        int i = 0;
        while (i < index)
        {
            i++;
            if (i >= carInfoRarityArray[rarity].Count)
            {
                index -= carInfoRarityArray[rarity].Count;
                rarity++;
                i = 0;
            }
        }
        return carInfoRarityArray[rarity][i];
    }

    public PlayerCarInfo GetCarInfo(string id)
    {
        // Only logs; the lookup below still throws KeyNotFoundException for the missing id.
        if (!carInfoDict.ContainsKey(id)){
            Debug.LogError("NoCar with id:" + id);
        }
        return carInfoDict[id];
    }

    public int GetRarityCount(int rarity)
    {
        return carInfoRarityArray[rarity].Count;
    }

    public PlayerCarInfo GetRarityCarInfo(int rarity, int index)
    {
        return carInfoRarityArray[rarity][index];
    }

    public void PlaceGarageCars() {
        if (!isGarageFilled)
        {
            // Every car was added to exactly one list, so the lists hold exactly maxCars entries
            // and fill this array.
            PlayerCarInfo[] cars = new PlayerCarInfo[maxCars];
            int curIndex = 0;
            for (int rarity = 0; rarity < maxRarity; rarity++)
            {
                for (int i = 0; i < carInfoRarityArray[rarity].Count; i++)
                {
                    cars[curIndex++] = carInfoRarityArray[rarity][i];
                }
            }

            // GarageCarPlacement treats indices below maxCommonCars as common cars, which matches
            // this order only when the achievement bracket comes after every bracket used by
            // common cars.
            GetComponent<GarageCarPlacement>().SetUpCars(cars, maxCommonCars);
            isGarageFilled = true;
        }
    }
    
    void InitRandomCars()
    {
    }

    void InitButtonSelector() {
        garageSelector.Init(maxCommonCars, maxCars);
    }

    void SetUpFirstCar()
    {
        // Rarity 0 must contain at least one car; its first entry is made owned and written to
        // storage on every load.
        carInfoRarityArray[0][0].SetOwnership();
    }

    public PlayerCarInfo GetSelectedCar()
    {
        return garageSelector.GetSelectedCar();
    }

    /// <summary>
    /// Marks ownership without paying; BuyCarForCrystals below also pays the price and logs an
    /// analytics event.
    /// </summary>
    public void RegisterCarPurchase(PlayerCarInfo carInfo)
    {
        if (carInfo.isCommon)
        {
            buyRandom.OnCommonCarPurchace();
        }

        carInfo.SetOwnership();
        
        GarageCarCounter.Instance.OnCarBuy(carInfo.Rarity);
    }

    public void BuyCarForCrystals(PlayerCarInfo carInfo)
    {
        if (carInfo.isCommon)
        {
            buyRandom.OnCommonCarPurchace();
        }

        carInfo.BuyCar();

        GarageCarCounter.Instance.OnCarBuy(carInfo.Rarity);
    }

    public void CheckCustomisation()
    {
        garageSelector.CheckCurrentCustomisation();
    }
}
