/*
 * Holds a GCarData reference and exposes random-car purchase calls whose bodies return fixed
 * results: zero cars, nothing to buy and an empty list.
 */
using System.Collections.Generic;
using UnityEngine;

public class GBuyRandomCar {

    private GCarData carData;

    private int CountCars()
    {
        return 0;
    }

    public void OnRandomCarBuyClick() { }

    public bool HaveCarsToBuy()
    {
        return false;
    }

    public List<GCarData> GetRandomCars()
    {
        List<GCarData> list = new List<GCarData>();

        return list;
    }



}
