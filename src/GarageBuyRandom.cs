/*
 * Awake publishes the component as the static Instance. GarageCarData calls OnCommonCarPurchace
 * whenever a common car is bought, and with the current bodies that call changes no state.
 */
using Firebase.Analytics;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Purchase, reroll and container handlers for random cars; every handler body here is empty and
/// each query returns false.
/// </summary>
public class GarageBuyRandom : MonoBehaviour
{
    public static GarageBuyRandom Instance;

    public int rerollCost;

    public GameObject rerollButton;
    public GameObject scrapButton;

    bool canReroll = false;

    /// <summary>
    /// Default random-car cost; internal, so other classes in the same assembly can read or change
    /// it.
    /// </summary>
    internal int randomCarCost = 1000;
    int randomCarsLeft;
    GarageCarData carData;
    CarDemonstration carDemo;
    GarageSelector carSelector;

    PlayerCarInfo rndCarInfo;
    int rndCarIndex;
    int r;

    void Awake()
    {
        Instance = this;
    }

    public void BuyRandomCarClick()
    {
    }

    public void OpenCarContainer()
    {
    }

    public void OnCommonCarPurchace()
    {
    }

    public void OkButtonClick()
    {
    }

    public void RerollForCrystals()
    {
    }

    public bool CanBuyRandomCar()
    {
        return false;
    }

    public bool CanAffordRandomCar()
    {
        return false;
    }

    public bool HaveCarsLeftToBuy()
    {
        return false;
    }
}
