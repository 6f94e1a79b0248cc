/*
 * Tracks a tally against an ordered list of target values. The `isLimTally` flag chooses between
 * two trackers, each built in `Init` from the tally's base key and the target array. `IsFinished`,
 * `target` and `lastTarget` all read that tracker, so they need `Init` to have run first.
 */
using UnityEngine.Events;

public class LimitedTally : TallyBase
{
    protected PersistTarget pIndex;
    private int[] targetArr;
    private bool isLimTally;

    public LimitedTally(Tally tally, bool isLimTally, string prefix, bool isOneGame, int[] targetArr) : base(tally, prefix, isOneGame)
    {
        this.targetArr = targetArr;
        this.isLimTally = isLimTally;
    }

    public bool IsFinished()
    {
        // A limited tally counts as finished only once its tracker has stepped past the last
        // target. Otherwise it is finished as soon as the value reaches the current target.
        if (isLimTally)
            return pIndex.reachMaxValue;

        return value >= pIndex.targetValue;
    }

    public int target { get { return pIndex.targetValue; } }
    public int lastTarget { get { return pIndex.lastTargetValue; } }

    public override void Init()
    {
        // `base.Init` runs before the tracker is built from `baseKey`.
        base.Init();
        if (isLimTally)
        {
            pIndex = new PersistTarget(baseKey, targetArr);
        }
        else
        {
            pIndex = new SaturatedTarget(baseKey, targetArr);
        }
    }

}
