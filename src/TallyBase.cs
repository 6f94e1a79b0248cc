using UnityEngine.Events;

/// <summary>
/// A count of one Tally. A total is kept in PlayerPrefs under baseKey; a one-game count starts at 0
/// each game and is not saved.
/// </summary>
public abstract class TallyBase
{
    public Tally tally { get; private set; }
    public bool isOneGame { get; private set; }
    public int value { get; private set; }

    protected string baseKey;

    public TallyBase(Tally tally, string prefix, bool isOneGame)
    {
        this.tally = tally;
        this.isOneGame = isOneGame;
        baseKey = prefix + tally;
    }

    public virtual void Init()
    {
        value = isOneGame ? 0 : Storage.GetByKey(baseKey, 0);
    }

    /// <summary>
    /// The listener to register with TallyEvents: by default each event's value is added.
    /// </summary>
    public virtual UnityAction<int> GetTallyFunction()
    {
        return Add;
    }

    public void Add(int inc)
    {
        Set(value + inc);
    }

    public virtual void Set(int newValue)
    {
        value = newValue;
        if (!isOneGame)
            Storage.SetByKey(baseKey, value);
    }

    public void OnGameStart()
    {
        value = 0;
    }
}
