/*
 * Simulates 10000 placements into rarity classes and logs counts and frequencies. Class 0 is drawn
 * with probability zeroProb; otherwise one of classes 1 to n is picked with halving weights and
 * also tallied separately against its own total nz.
 */
using UnityEngine;


public class ProbTest : MonoBehaviour {
    public int n;   // Количество классов редкости

    [Range(0.0f, 1.0f)]
    public float zeroProb;

    int[] cases;
    int[] casesNZ;
    int nz;
    int N = 10000;

    // Use this for initialization
    void Start () {
        Debug.Log("Test start - - - - - - - - - - -- - - - - - ");
        cases = new int[n + 1];
        casesNZ = new int[n + 1];

        int i;
        for (i = 0; i < N; i++)
            Place();

        float fN = N * 1.0f;
        float fnz = nz * 1.0f;
        // These log lines read indices 0 to 4, so n must be at least 4.
        Debug.LogFormat("count 0:{0} 1: {1}; 2: {2}; 3: {3}; 4: {4}", cases[0], cases[1], cases[2], cases[3], cases[4]);
        Debug.LogFormat("Probability 0: {0}; 1: {1}; 2: {2}; 3: {3}; 4: {4}", cases[0] / fN, cases[1] / fN, cases[2] / fN, cases[3] / fN, cases[4] / fN);
        Debug.LogFormat("Probability NZ:{0}; 1: {1}; 2: {2}; 3: {3}; 4: {4}", nz, casesNZ[1] / fnz, casesNZ[2]/fnz, casesNZ[3]/ fnz, casesNZ[4] / fnz);
    } 
	
    public void Place()
    {
        if (zeroProb >= Random.Range(0.0f, 1.0f))
        {
            cases[0]++;
        } else {
            nz++;
            float p = Random.Range(0.0f, 1.0f);

            float sp = 0.0f;
            int j = 0;
            // The cumulative thresholds are 1/2, 3/4, 7/8 and so on. With n = 4, p = 0.8 stops at
            // j = 3, and p = 0.95 passes every threshold, so j stays 4 and the last class also
            // takes the leftover weight.
            for (int i = 0; i < n; i++)
            {
                sp += Mathf.Pow(0.5f, i + 1);
                j++;
                if (p <= sp) break;
            }
            cases[j]++;
            casesNZ[j]++;
        }
        
    }
}
