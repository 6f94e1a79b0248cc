/*
 * Draws uniform random integers from min inclusive up to max exclusive, using Unity's integer
 * Random.Range.
 */
using UnityEngine;

public class BasicRandom : BaseMaxNumberProvider {

    protected int min;

    public BasicRandom(int max, int min = 0) : base(max) {
        this.min = min;
    }

    protected override int GenerateNumber() {
        return Random.Range(min, max);
    }

}
