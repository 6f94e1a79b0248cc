/*
 * Logs every value of one BlockRandom sequence N times, enumerating it through MoveNext and
 * Current and calling Reset after each pass so the next pass starts over.
 */
using UnityEngine;

public class BlockTest : MonoBehaviour {

    private BlockRandom blockRandom;
    public int N; 

    private void Start() {
        blockRandom = new BlockRandom(9, 1, 3);
        for(int i = 0; i < N; i++) {
            RunTest();
        }
        
    }

    private void RunTest() {
        Debug.Log("=== Start Block === ");
        while (blockRandom.MoveNext()) {
            Debug.Log("Next int: " + blockRandom.Current);
        }
        blockRandom.Reset();
    }

}
