/*
 * Draws from a LimitedRarityRandomIndex 10000 times for each of four k values and logs each
 * index's observed frequency and their sum. A new generator is built for each k, while the prob
 * histogram is sized once in Start from the inspector values n and m and zeroed before every run.
 */
using UnityEngine;

public class PackPtest : MonoBehaviour {
    public int n;
    public int m;
    private int[] prob;

    private LimitedRarityRandomIndex randomIndex;

    private int count = 10000;

    private void Start() {
        prob = new int[n + m];
        
        TestRandom(1.0f);
        TestRandom(0.5f);
        TestRandom(0.25f);
        TestRandom(0.1f);
    }

    private void TestRandom(float k) {
        randomIndex = new LimitedRarityRandomIndex(count, n, m, k);
        Debug.LogFormat("======= Probab for k = {0} ========", k);
        ClearProb();
        CalcProb();
        PrintProb();
    }

    private void CalcProb() {
        for(int i = 0; i < count; i++) {
            randomIndex.MoveNext();
            // Current is used directly as an index, so it must stay within 0 to n + m - 1.
            prob[randomIndex.Current]++;
        }
    }

    private void ClearProb() {
        for(int i = 0; i < n + m; i++) {
            prob[i] = 0;
        }
    }

    private void PrintProb() {
        float sum = 0;
        float p = 0;
        for(int i = 0; i < n + m; i++) {
            p = (float) prob[i] / count;
            sum += p;
            Debug.LogFormat("i: {0}, p: {1}", i, p);
        }

        Debug.LogFormat("sum: {0}", sum);
    }

}
