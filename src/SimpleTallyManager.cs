using UnityEngine;

/// <summary>
/// Values kept from the tallies across games: the high score is the best EndScore, saved as soon
/// as a run's EndScore is raised.
/// </summary>
public class SimpleTallyManager : MonoBehaviour
{
    public static SimpleTallyManager Instance;

    void Awake()
    {
        Instance = this;
    }

    public void Init()
    {
        TallyEvents.Instance.Register(Tally.EndScore, OnEndScore);
    }

    private void OnEndScore(int score)
    {
        if (score > GetTallyValue(TallyTally.HighScore))
            Storage.SetByKey(TallyTally.HighScore.ToString(), score);
    }

    public int GetTallyValue(TallyTally tally)
    {
        return Storage.GetByKey(tally.ToString(), 0);
    }
}
