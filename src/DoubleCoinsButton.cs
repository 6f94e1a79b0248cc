/*
 * Lets the player double the round's coins by watching a rewarded ad. The coin total is captured
 * when the ad is requested, and DoubleCoinsReward adds it once more. The static Instance is set on
 * enable so the reward path can reach the active button.
 */
using UnityEngine;
using UnityEngine.UI;


public class DoubleCoinsButton : MonoBehaviour
{
    public GameObject doubleCoinsButton;
    public Text doubleCoinsText;
    
    public static DoubleCoinsButton Instance;
    private int coins;

    public void WathAdForDoubleCoins()
    {
        // Storing the amount here means the reward doubles the total as it stood when the ad was
        // requested.
        coins = ScoreManager.Instance.totalGoldValue;
        AdManager.Instance.ShowVideoForMoney(RewardType.DoubleCoins, coins);
    }

    public void DoubleCoinsReward()
    {
        ScoreManager.Instance.totalGoldValue += coins;
        // Example: 150 coins become a total of 300, the label shows 300, and the bonus text shows
        // 150.
        ScoreManager.Instance.totalGold.text = (coins*2).ToString();
        doubleCoinsButton.SetActive(false);
        doubleCoinsText.gameObject.SetActive(true);
        doubleCoinsText.text = coins.ToString();
    }
    
    private void OnEnable()
    {
        Instance = this;
        // When no rewarded ad is available, the button and text are left in their current state.
        if (AdManager.Instance.CanShowRewardedAd())
        {
            doubleCoinsButton.SetActive(true);
            doubleCoinsText.gameObject.SetActive(false);
        }
    }
}
