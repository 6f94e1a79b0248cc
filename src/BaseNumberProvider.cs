/// <summary>
/// Skeleton for number sequences: MoveNext raises Index from its starting -1, then stores the
/// result of GenerateNumber in Current. Subclasses therefore see the new index while they generate.
/// </summary>
public abstract class BaseNumberProvider : INumberProvider {

    protected int index;
    protected int current;

    public int Current { get { return current; } }
    public int Index { get { return index; } }

    public BaseNumberProvider() {
        index = -1;
    }

    public void ResetIndex() {
        index = -1;
    }

    public virtual bool MoveNext() {
        index++;
        current = GenerateNumber();
        return true;
    }

    protected abstract int GenerateNumber();

}
