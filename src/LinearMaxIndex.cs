/// <summary>
/// Counts 0 to max-1. After that, MoveNext returns false without advancing, so Current stays at
/// max-1.
/// </summary>
public class LinearMaxIndex : BaseMaxNumberProvider {


    public LinearMaxIndex(int max) : base(max) { }

    protected override int GenerateNumber() {
        return index;
    }

    public override bool MoveNext() {
        return (index + 1 < max) ? base.MoveNext() : false;
    }
}
