using System;
using UnityEngine.Events;

/// <summary>
/// One quest: a count of a tally toward a target. Completing it moves to the next target (the last
/// one repeats) and counts again from 0.
/// </summary>
public class Quest : LimitedTally
{
    public Func<string> descr { get; private set; }

    private bool isMax;

    /// <summary>
    /// A max quest keeps the highest value raised in the game, such as the longest combo; the
    /// others add the values up.
    /// </summary>
    public Quest(Func<string> descr, Tally tally, bool isOneGame, bool isMax, params int[] targets) : base(tally, false, isOneGame ? "Quest_One_" : "Quest_Total_", isOneGame, targets)
    {
        this.descr = descr;
        this.isMax = isMax;
    }

    public override UnityAction<int> GetTallyFunction()
    {
        if (isMax)
            return newValue => { if (newValue > value) Set(newValue); };
        return base.GetTallyFunction();
    }

    public void Complete()
    {
        pIndex.Next();
        Set(0);
    }
}
