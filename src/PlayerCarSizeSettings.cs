/*
 * Asset holding per-size damage and slow-down coefficients, indexed by PlayerCarSize. OnValidate,
 * run by the editor on changes, logs an error for each array whose length differs from the enum's
 * value count.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "PlayerCarSize", menuName = "Calsaza/PlayerCarSize")]
public class PlayerCarSizeSettings : ScriptableObject
{
    public float[] damageCoeff;
    public float[] slowDownCoeff;

    void OnValidate()
    {
        int len = System.Enum.GetValues(typeof(PlayerCarSize)).Length;
        if( damageCoeff.Length != len)
        {
            Debug.LogError("Error: Wrong length of damageCoeff");
        }

        if (slowDownCoeff.Length != len)
        {
            Debug.LogError("Error: Wrong length of slowDownCoeff");
        }
    }
}
