/// <summary>
/// Endless cycle 0, 1, ..., max-1, 0, ...: each call returns the stored value, then advances it
/// modulo max.
/// </summary>
public class CycleIndex : BaseMaxNumberProvider {

    private int lastNumber;

    public CycleIndex(int max) : base(max) { }

    protected override int GenerateNumber() {
        int tmp = lastNumber;
        lastNumber = (lastNumber + 1) % max;
        return tmp;
    }
}
