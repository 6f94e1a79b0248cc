/// <summary>
/// Unbounded counting sequence: each MoveNext yields the new index, 0, 1, 2 and so on.
/// </summary>
public class LinearIndex : BaseNumberProvider {
    public LinearIndex() : base() { }

    protected override int GenerateNumber() {
        return index;
    }
}
