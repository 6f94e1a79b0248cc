/*
 * Spawns the garage car models and tracks which common cars the player owns. Ownership is a bool
 * array filled from Storage by LoadCarOwnershipData, which must run before any ownership query or
 * purchase. Each change is written back to Storage and recounts the unowned cars, passing the
 * count to GarageManager's OnCarToBuyUpdate when a handler is set. BuyRandomCar picks one unowned
 * car with equal chance and logs the purchase to Firebase Analytics.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Firebase.Analytics;

public class GarageData : MonoBehaviour
{

    public Transform parkingTransform;

    public PlayerCarData[] cars;
    public PlayerCarData[] specialCars;
    public GameObject testCar;

    private bool[] carOwnership;
    private int carToBuyCount;

    private GarageCarPosition carPosition;

    private void Awake()
    {
        // GarageCarPosition must sit on the same GameObject, because it supplies each car's spawn
        // point.
        carPosition = GetComponent<GarageCarPosition>();
    }


    /// <summary>
    /// Создает машины в гараже
    /// </summary>
    public void SetUpCars()
    {
        StartCoroutine(SetUpCarsIterator());
    }

    IEnumerator SetUpCarsIterator()
    {
        // Yielding the nested iterators makes the coroutine finish all common cars before it
        // starts the special ones.
        yield return InstantiateCars(cars, true);
        yield return InstantiateCars(specialCars, false);
    }

    IEnumerator InstantiateCars(PlayerCarData[] carArr, bool isCommon)
    {
        for (int i = 0; i < carArr.Length; i++)
        {
            Vector3 pos = carPosition.GetCarPosition(i, isCommon);
            Instantiate(carArr[i].carModel, pos, Quaternion.Euler(0, 90, 0), parkingTransform);
            yield return null;
        }
    }


    /// <summary>
    /// Загружает из настроек информацию о владении машинами
    /// </summary>
    public void LoadCarOwnershipData()
    {
        carOwnership = new bool[cars.Length];
        // The first car counts as owned whatever storage holds, and the loop starts at 1, so
        // storage is never read for it.
        carOwnership[0] = true;
        for (int i = 1; i < cars.Length; i++)
        {
            carOwnership[i] = LoadCar(cars[i].id);
        }
        UpdateRandomCarsCount();
    }

    public int CarCount()
    {
        return cars.Length;
    }

    public int CarToBuyCount()
    {
        return carToBuyCount;
    }

    private bool LoadCar(string id)
    {
        return Storage.GetCar(id);
    }

    private void UpdateRandomCarsCount()
    {
        carToBuyCount = 0;
        for (int i = 0; i < carOwnership.Length; i++)
            carToBuyCount += carOwnership[i] ? 0 : 1;
        if (GarageManager.Instance.OnCarToBuyUpdate != null)
            GarageManager.Instance.OnCarToBuyUpdate(carToBuyCount);
    }

    public int BuyRandomCar()
    {
        UpdateRandomCarsCount();

        int n = carToBuyCount;

        if (n <= 0) return -1;

        // Random.Range with int bounds excludes the maximum, so rank runs from 1 to n, and the
        // loop below stops at the rank-th unowned car. Example: ownership [true, false, true,
        // false, false] gives n = 3, and rank 2 stops at i = 3.
        int rank = UnityEngine.Random.Range(0, n) + 1;

        int count = 0;

        int i;
        for (i = 0; i < carOwnership.Length; i++)
        {
            count += carOwnership[i] ? 0 : 1;
            if (count == rank) break;
        }

        SetCarOwner(i);

        // SetCarOwner has already recounted, so the logged value is the number of owned cars after
        // this purchase.
        FirebaseAnalytics.LogEvent("BuyRandomCar", new Parameter("carCount", carOwnership.Length - carToBuyCount));

        return i;
    }

    internal string CarIdByIndex(int index)
    {
        return cars[index].id;
    }

    internal PriceBracket GetPriceBlacket(int curCarIndex)
    {
        return cars[curCarIndex].priceBracket;
    }

    internal GameObject GetCarPrefab(int curCarIndex)
    {
        return cars[curCarIndex].car;
    }

    internal void SetCarOwner(int ind)
    {
        carOwnership[ind] = true;
        Storage.SetCar(cars[ind].id);
        UpdateRandomCarsCount();
    }

    internal GameObject CarModelByIndex(int newCarIndex)
    {
        return cars[newCarIndex].carModel;
    }

    internal void BuyCar(string id)
    {
        Debug.Log("Buy car id:" + id);
        int i;
        for(i = 0; i < cars.Length; i++)
        {
            if (cars[i].id == id) break;
        }
        SetCarOwner(i);
    }

    internal bool hasCar(int carIndex)
    {
        return carOwnership[carIndex];
    }
}
