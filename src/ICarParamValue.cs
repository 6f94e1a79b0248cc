/// <summary>
/// A car value with its range, for a garage bar.
/// </summary>
public interface ICarParamValue
{
    int Value { get; }
    int MinValue { get; }
    int MaxValue { get; }
}
