using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// Hub of the Tally events of a run: each Run reaches, in order, every listener registered for that
/// tally in this scene.
/// </summary>
public class TallyEvents : MonoBehaviour
{
    public static TallyEvents Instance;

    private Dictionary<Tally, UnityEvent<int>> events = new Dictionary<Tally, UnityEvent<int>>();

    void Awake()
    {
        Instance = this;
    }

    public void Register(Tally tally, UnityAction<int> onTally)
    {
        if (!events.ContainsKey(tally))
            events[tally] = new UnityEvent<int>();
        events[tally].AddListener(onTally);
    }

    public void Run(Tally tally, int value)
    {
        UnityEvent<int> tallyEvent;
        if (events.TryGetValue(tally, out tallyEvent))
            tallyEvent.Invoke(value);
    }
}
