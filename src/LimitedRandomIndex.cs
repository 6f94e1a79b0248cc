/*
 * Finite sequence of count random indices drawn from a NonRepeatingRandom. With hasBoundary,
 * position 0 yields 0 and the last position otherwise yields 1. Values in between are shifted by 2
 * so they avoid those two. MoveNext returns false once count values have been produced, and
 * ResetIndex(count) restarts with a new length.
 */
using UnityEngine;

public class LimitedRandomIndex : BaseNumberProvider {

    private int count;
    private bool hasBoundary;

    private INumberProvider numberProvider;

    /// <summary>
    /// 
    /// </summary>
    /// <param name="count">Число возвращаемых чисел</param>
    /// <param name="maxRandom">Максимальное значение среди чисел</param>
    /// <param name="hasBoundary">Объект, которому соответствует число является началом или концом ряда</param>
    public LimitedRandomIndex(int count, int maxRandom, bool hasBoundary = false) : base() {
        this.count = count;
        this.hasBoundary = hasBoundary;
        // Two values are reserved for the ends: maxRandom 10 leaves 8 inner choices, returned as 2
        // to 9.
        int max = hasBoundary ? maxRandom - 2 : maxRandom;
        numberProvider = new NonRepeatingRandom(max);
    }

    public override bool MoveNext() {
        // The inner provider advances before base.MoveNext calls GenerateNumber, so its Current is
        // fresh. It also advances on boundary steps.
        numberProvider.MoveNext();
        base.MoveNext();
        // index is zero-based after the increment, so exactly count calls return true.
        return index < count;
    }

    protected override int GenerateNumber() {
        if (hasBoundary) {
            if (index == 0) {
                return 0;
            }
            else if (index == count - 1) {
                return 1;
            }
            else {
                return numberProvider.Current + 2;
            }
        }
        return numberProvider.Current;
    }

    /// <summary>
    /// Changes the length and restarts positions; the inner provider keeps its last value.
    /// </summary>
    public void ResetIndex(int count) {
        this.count = count;
        ResetIndex();
    }

}
