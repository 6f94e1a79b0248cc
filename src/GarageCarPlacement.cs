/*
 * Spawns the parking area and then one garage model per car, spread over several frames. SetUpCars
 * reads the stored car index and starts a coroutine that instantiates the parking prefab under
 * parkingTransform and then places the cars. Placement starts with the car just before that index
 * and wraps around, yielding a frame after steps 0, 3, 6 and so on. Each car is positioned by
 * GarageCarPosition within its group, then customised.
 */
using UnityEngine;
using System.Collections;

public class GarageCarPlacement : MonoBehaviour
{
    public Transform parkingTransform;
    public Transform buyRandomTransform;

    GarageCarPosition carPosition;

    GarageCarData carData;
    void Awake()
    {
        carPosition = GetComponent<GarageCarPosition>();
    }

    // called after load data
    public void SetUpCars(PlayerCarInfo[] cars, int maxCommonCars)
    {
        Debug.Log($"Car count: {cars.Length}");

        int startIndex = Storage.Get(KeysInt.CarIndex, 0);
        StartCoroutine(SetUpCarsIterator(cars, maxCommonCars, startIndex));
    }

    IEnumerator SetUpCarsIterator(PlayerCarInfo[] cars, int maxCommonCars, int startIndex)
    {
        var parkingPrefab = AssetBundleLoader.Instance.GetParkingArea();
        // The prefab's own position serves as an offset from parkingTransform.
        Instantiate(parkingPrefab, parkingTransform.position + parkingPrefab.transform.position, Quaternion.identity, parkingTransform);
        int len = cars.Length;
        for (int i = 0; i < len; i++)
        {
            // Example with 10 cars and stored index 0: step 0 places car 9, then cars 0, 1, … 8.
            int carIndex = (len + i + startIndex - 1) % len;
            PlaceCar(cars, maxCommonCars, carIndex);
            if (i % 3 == 0)
            {
                yield return null;
            }
        }
    }

    void PlaceCar(PlayerCarInfo[] cars, int maxCommonCars, int i)
    {
        bool isCommonCar = i < maxCommonCars;
        // Special cars are numbered from 0 within their own row, so car maxCommonCars gets the
        // first special slot.
        int index = isCommonCar ? i : i - maxCommonCars;

        Vector3 carPos = carPosition.GetCarPosition(index, isCommonCar);

        var curCar = Instantiate(cars[i].garagePref, carPos,
            Quaternion.Euler(0f, 90f, 0f), parkingTransform);

        ApplyCarCustomisation(cars[i], curCar);
    }

    public void ApplyCarCustomisation(PlayerCarInfo carInfo, GameObject curCar)
    {
        carInfo.ApplyCustomisation(curCar);
    }
}
