/// <summary>
/// A PersistTarget that stays at its last target: Next past it keeps the last target, so the
/// sequence never runs out.
/// </summary>
public class SaturatedTarget : PersistTarget
{
    public SaturatedTarget(string baseKey, int[] targets) : base(baseKey, targets)
    {
    }

    public override bool Next()
    {
        if (index < maxIndex - 1)
            base.Next();
        return true;
    }
}
