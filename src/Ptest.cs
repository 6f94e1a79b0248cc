/*
 * Checks a two-group random index by drawing it 10000 times for each of four k values and logging
 * the observed frequencies and their sum next to reference ratios.
 */
using UnityEngine;

public class Ptest : MonoBehaviour {
    public int n;
    public int m;
    private int[] prob;

    private int count = 10000;

    private void Start() {
        prob = new int[n + m];
        
        TestRandom(1.0f);
        TestRandom(0.5f);
        TestRandom(0.25f);
        TestRandom(0.1f);
    }

    private void Stats(float k) {
        Debug.Log(" ========== Calculating for k=" + k + " =============");
         
        Debug.LogFormat("n: {0}, m: {1}, n+m: {2}, 1/(n+m): {3}", n, m, n + m, 1.0f / (n + m));

        Debug.LogFormat("k: {0}, n/(n+m): {1}, (1 - m/k)/(n+m): {2}, (m/k)/(n+m): {3}", k, (float) n / (n + m), (1.0f - m/k)/(n + m), m/k/(n + m));
    }

    private void TestRandom(float k) {
        ClearProb();
        Stats(k);
        CalcProb(k);
        PrintProb();
    }

    private void CalcProb(float k) {
        for(int i = 0; i < count; i++) {
            prob[GetRandomNumber(k)]++;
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

    private int GetRandomNumber(float k) {
        int index;

        float r = Random.Range(0f, 1f);

        // The upper group n to n + m - 1 is chosen with probability k·m/(n + m), so each of its
        // indices gets k/(n + m). Example: n = 9, m = 3, k = 0.5 gives a threshold of 10.5/12 =
        // 0.875, about 0.042 for each upper index and about 0.097 for each lower one; k = 1 makes
        // all twelve equal.
        if(r < (n + m - k*m)/(n + m)) {
            index = Random.Range(0, n);
        } else {
            index = Random.Range(n, n + m);
        }

        return index;
    }
}
