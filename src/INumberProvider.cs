/// <summary>
/// A sequence of numbers: MoveNext makes the next one Current.
/// </summary>
public interface INumberProvider
{
    int Current { get; }

    bool MoveNext();
    void ResetIndex();
}
