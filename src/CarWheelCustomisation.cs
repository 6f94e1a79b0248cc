using System;
using UnityEngine;

/// <summary>
/// A wheel a car can wear.
/// </summary>
[Serializable]
public class CarWheelCustomisation
{
    public Mesh wheelMesh;
}
