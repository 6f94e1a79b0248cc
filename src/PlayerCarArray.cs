/*
 * Asset listing the common and special car definitions that GarageCarData loads.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "PlayerCarArray", menuName = "Calsaza/PlayerCarArray")]
public class PlayerCarArray : ScriptableObject
{
    public PlayerCarData[] commonCars;
    public PlayerCarData[] specialCars;
}
