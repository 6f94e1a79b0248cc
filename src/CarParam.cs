/*
 * Holds a car parameter's current value with its minimum and maximum, set once in the constructor
 * and read-only afterwards; the value is stored as given, not clamped to the range.
 */
using UnityEngine;

public class CarParam : ICarParamValue
{

    public CarParam(int minValue, int curValue, int maxValue)
    {
        MinValue = minValue;
        MaxValue = maxValue;
        Value = curValue;
    }

    public int Value { get; private set; }

    public int MinValue { get; private set; }

    public int MaxValue { get; private set; }
}
