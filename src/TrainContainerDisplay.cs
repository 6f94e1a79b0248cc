using System;
using UnityEngine;

/// <summary>
/// The container train of the current place. InitArea puts a fresh copy of the place's container
/// area (from its road bundle) under this object, so each opening starts with a new train; the rest
/// hands on to that area's ContainerTrain.
/// </summary>
public class TrainContainerDisplay : MonoBehaviour
{
    GameObject area;
    ContainerTrain train;

    public void InitArea()
    {
        if (area != null)
        {
            Destroy(area);
        }
        var areaPref = AssetBundleLoader.Instance.GetContainerArea(PlacesManager.Instance.placeIndex);
        area = Instantiate(areaPref, transform);
        train = area.GetComponentInChildren<ContainerTrain>();
    }

    public void Arrive(Action onArrival)
    {
        train.Arrive(onArrival);
    }

    public void Next(Action onArrival)
    {
        train.Next(onArrival);
    }

    /// <summary>
    /// Where the items of the carriage now coming go.
    /// </summary>
    public Transform GetPlacement()
    {
        return train.GetNextContainerPlacement();
    }

    public Transform GetTrainTransform()
    {
        return train.train;
    }
}
