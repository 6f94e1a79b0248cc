/*
 * Constant Resources ids for the parking, random car area and container train area prefabs.
 */
using UnityEngine;

public class ResourceNames
{
    public const string PARKING_PREF = "Parking";
    public const string RANDOMAREA_PREF = "RandomCarArea";

    public static readonly string[] CONTAINERAREA_PREF_ARR = new string[] { "ContainerTrain", "ContainerTrainWinter" ,
        "ContainerTrainBeach", "ContainerTrainWW"};
}
