using UnityEngine;

/// <summary>
/// Shows the score screen's prize offer (PrezentConditionalButton: coins or crystals for a rewarded
/// ad) once the score screen of a run is up; on being shown it picks its button.
/// </summary>
public class PrizePresenter : MonoBehaviour
{
    public static PrizePresenter Instance;

    public GameObject rewardUI;

    void Awake()
    {
        Instance = this;
    }

    public void ShowRewardUI()
    {
        rewardUI.SetActive(true);
    }
}
