/*
 * Keeps car data as a dictionary from id to GCarInfo, plus a jagged id table indexed first by line
 * and then by position within that line.
 */
using System.Collections.Generic;
using UnityEngine;

using CarData = System.Collections.Generic.Dictionary<string, GCarInfo>;

// Данные о всех машинах
public class GCarData {
    private CarData carData;
    private string[][] ids; 

    public void SetCarOwnership(string id) { }

    public GCarInfo CarInfoById(string id)
    {
        return carData[id];
    }

    public string IndexToId(int line, int index)
    {
        return ids[line][index];
    }
}
