/*
 * Random indices from two ranges, common 0 to n-1 and rare n to n+m-1. Each range avoids its own
 * previous value by bumping to the next value within that range. A rare result forces the next one
 * to be common, so two rare values never come in a row. Otherwise common is chosen with
 * probability commonChance, derived from rareCoeff scaled by the rare range's share of all values.
 */
using UnityEngine;

public class NonRepeatingRareRandom : BaseNumberProvider {

    private int lastNumberCommon;
    private int lastNumberRare;

    private int n;
    private int m;

    private float commonChance;

    bool privWasRare;

    /// <summary>
    /// Случайное число из двух наборов. Одно чаще.
    /// </summary>
    /// <param name="maxCommon">Размер набора 1: (0; maxCommon)</param>
    /// <param name="maxRare">Размер набора 2: (maxCommon; maxCommon + maxRare)</param>
    /// <param name="rareCoeff">Шанс редкого</param>
    public NonRepeatingRareRandom(int maxCommon, int maxRare, float rareCoeff) : base() {
        n = maxCommon;
        m = maxRare;
        // With n 8, m 2 and rareCoeff 1, commonChance is 1 - 2/10 = 0.8; rareCoeff 2 makes it 0.6.
        commonChance = 1 - rareCoeff * m / (n + m);
        privWasRare = false;
    }


    /// <summary>
    /// Only the common memory is seeded; the rare one keeps its value.
    /// </summary>
    public void ResetLastNumbler(int lastNumber) {
        lastNumberCommon = lastNumber;
    }

    protected override int GenerateNumber() {
        // After a rare pick, the common branch is forced.
        bool isCommonNext = privWasRare || Random.Range(0f, 1f) < commonChance;
        if (isCommonNext) {
            int curCommon = Random.Range(0, n);
            if (curCommon == lastNumberCommon) {
                lastNumberCommon = (curCommon + 1) % n;
            }
            else {
                lastNumberCommon = curCommon;
            }
            privWasRare = false;
            return lastNumberCommon;
        }
        else {
            int curRare = Random.Range(n, n + m);
            if (curRare == lastNumberRare) {
                // Wraps within the rare range: with n 8 and m 2, a repeated 9 gives (9-8+1)%2+8 =
                // 8.
                lastNumberRare = (curRare - n + 1) % m + n;
            }
            else {
                lastNumberRare = curRare;
            }
            privWasRare = true;
            return lastNumberRare;
        }
    }
}
