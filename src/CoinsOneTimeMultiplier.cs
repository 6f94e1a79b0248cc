/*
 * Multiplies the stored coin count by five a single time. It then stores a flag under "IsMM", so
 * later starts find the flag and skip the multiplication.
 */
using UnityEngine;

public class CoinsOneTimeMultiplier : MonoBehaviour
{
    private const string IS_MULTIPLIED_TO_MILLIONS = "IsMM";
    private const int IS_NOT_ONE_TIME_GAVE_MILLIONS = 0;
    private const int IS_ONE_TIME_GAVE_MILLIONS = 1;

    // Start is called before the first frame update
    void Start()
    {
        if (Storage.GetByKey(IS_MULTIPLIED_TO_MILLIONS, IS_NOT_ONE_TIME_GAVE_MILLIONS) == IS_NOT_ONE_TIME_GAVE_MILLIONS)
        {
            int coins = Storage.Get(KeysInt.CoinsCount, 0);
            Storage.Set(KeysInt.CoinsCount,coins * 5);
            Storage.SetByKey(IS_MULTIPLIED_TO_MILLIONS, IS_ONE_TIME_GAVE_MILLIONS);
        }
    }
}
