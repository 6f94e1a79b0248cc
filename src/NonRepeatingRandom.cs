/*
 * Random integers from 0 to max-1 that differ from the previous result when max is at least 2. A
 * repeat of the last value is bumped to the next value, wrapping at max. lastNumber starts at 0,
 * so the first result avoids 0 unless ResetLastNumbler clears or reseeds the value to exclude.
 */
using UnityEngine;

public class NonRepeatingRandom : BaseMaxNumberProvider {

    private int lastNumber;

    /// <summary>
    /// Случайное число кроме последнего
    /// </summary>
    /// <param name="max">Максимальное значение</param>
    public NonRepeatingRandom(int max) : base(max) { }

    public void ResetLastNumbler() {
        // max + 1 is outside the range, so the next draw is unrestricted.
        lastNumber = max + 1;
    }

    public void ResetLastNumbler(int lastNumber) {
        this.lastNumber = lastNumber;
    }

    protected override int GenerateNumber() {
        int current = Random.Range(0, max);
        if (current == lastNumber) {
            // For example, with max 5 and last value 4, drawing 4 gives (4+1)%5 = 0.
            lastNumber = (current + 1) % max;
        }
        else {
            lastNumber = current;
        }
        return lastNumber;
    }
}
