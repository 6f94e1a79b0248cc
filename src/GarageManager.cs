using System;
using UnityEngine;

/// <summary>
/// What the buy buttons of GarageUI, BuyCarButtonManager and BuyRandomCarButtonManager ask of the
/// garage. The common cars' ownership is GarageData's, the car shown is GarageUI's, and prices and
/// purchases are GarageCarData's; a random car is then shown by CarDemonstration. Sits on the
/// object of GarageData and GarageUI.
/// </summary>
public class GarageManager : MonoBehaviour
{
    public static GarageManager Instance;

    public CarDemonstration carDemonstration;

    /// <summary>
    /// Called with the number of common cars not owned yet, whenever GarageData counts them.
    /// </summary>
    public Action<int> OnCarToBuyUpdate;

    GarageData garageData;
    GarageUI garageUI;

    public int randomCarCost
    {
        get { return GarageBuyRandom.Instance.randomCarCost; }
    }

    void Awake()
    {
        Instance = this;
        garageData = GetComponent<GarageData>();
        garageUI = GetComponent<GarageUI>();

        garageData.LoadCarOwnershipData();
        garageUI.MaxCars = garageData.CarCount();
    }

    /// <summary>
    /// The listener is called at once with the current count, as currency listeners are.
    /// </summary>
    public void RegisterOnCarToBuyUpdate(Action<int> onCarToBuyUpdate)
    {
        onCarToBuyUpdate(garageData.CarToBuyCount());
        OnCarToBuyUpdate += onCarToBuyUpdate;
    }

    /// <summary>
    /// Pays randomCarCost coins for a common car not owned yet, drawn at random, and shows it
    /// arriving in the BuyRandom panel. Nothing happens when every car is owned.
    /// </summary>
    public void BuyRandomCar()
    {
        int index = garageData.BuyRandomCar();
        if (index < 0)
        {
            return;
        }
        CoinsManager.Instance.Spend(randomCarCost);
        GarageCarData.Instance.RegisterCarPurchase(GetCarInfo(index));

        MenuManager.Instance.GotoRandomPanel();
        carDemonstration.ShowCar(garageData.CarModelByIndex(index));
    }

    /// <summary>
    /// Buys the car GarageUI shows; callers check canAffordCrystalCar first.
    /// </summary>
    public void BuyCarForCrystals()
    {
        int index = garageUI.GetCurIndex();
        GarageCarData.Instance.BuyCarForCrystals(GetCarInfo(index));
        garageData.SetCarOwner(index);
        garageUI.FocusOnCar(index);
    }

    public bool canAffordCrystalCar()
    {
        return GetCarInfo(garageUI.GetCurIndex()).canAfford();
    }

    public bool HasCar(int index)
    {
        return garageData.hasCar(index);
    }

    public int GetCarPrice(int index)
    {
        return GetCarInfo(index).price.GetPrice();
    }

    PlayerCarInfo GetCarInfo(int index)
    {
        return GarageCarData.Instance.GetCarInfo(garageData.CarIdByIndex(index));
    }
}
