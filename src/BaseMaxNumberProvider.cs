/// <summary>
/// Number provider base that stores an upper bound, max, for subclasses to generate values below.
/// </summary>
public abstract class BaseMaxNumberProvider : BaseNumberProvider {

    protected int max;

    public BaseMaxNumberProvider(int max) : base() {
        this.max = max;
    }

}
