/*
 * Drives the rewarded-ad buttons on the score screen. Start offers either a doubling of the run's
 * gold or a fixed coin reward, whichever is larger, plus a crystal reward, and hides every button
 * when no ad can be shown. A button press records the pending reward and asks AdManager to play
 * the video. The internal reward methods then add coins to ScoreManager's total where relevant and
 * refresh the UI to show what was given.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScoreScreenAdRewards : MonoBehaviour {

	public GameObject doubleCoinsButton;
	public GameObject coinRewardButton;
	public GameObject crystalRewardButton;
	public Text rewardAmountText;
	public Text doubleRewardButtonText;
	public GameObject coinIcon;
	public GameObject crystalIcon;

	public int coinReward;
	public int crystalReward;

	int doubleCoins;
	Price givenReward;
	bool alreadySeenAd;

	public static ScoreScreenAdRewards Instance;
	private void Start() {
		Instance = this;
		// Doubling adds this start amount again, so 120 gold becomes 240.
		doubleCoins = ScoreManager.Instance.totalGoldValue;
		if(AdManager.Instance.CanShowRewardedAd()) {
			UpdateUI();
		} else {
			ButtonsSetActive(false);
			rewardAmountText.text = "0";
		}
	}

	public void CoinForAd () {
		ShowAd(RewardType.ScoreCoins, coinReward);
	}

	public void CrystalForAd () {
		ShowAd(RewardType.ScoreCrystals, crystalReward);
	}

	public void DoubleForAd () {
		ShowAd(RewardType.DoubleCoins, doubleCoins);
	}

	private void ShowAd (RewardType rewardType, int rewardAmount) {
		givenReward = new Price { 
			amount = rewardAmount,
			currency = (rewardType == RewardType.ScoreCrystals) ? Currency.Crystals : Currency.Coins,
		};
		// This is set as soon as an ad is requested, so any later UpdateUI hides all buttons.
		alreadySeenAd = true;
		AdManager.Instance.ShowVideoForMoney(rewardType, rewardAmount);

	}

	internal void DoubleCoinsReward () {
		ScoreManager.Instance.totalGoldValue += doubleCoins;
		ScoreManager.Instance.totalGold.text = ScoreManager.Instance.totalGoldValue.ToString();
		UpdateUI();
	}

	internal void CoinsReward () {
		ScoreManager.Instance.totalGoldValue += givenReward.amount;
		ScoreManager.Instance.totalGold.text = ScoreManager.Instance.totalGoldValue.ToString();
		UpdateUI();
	}

	internal void CrystalReward () {
		UpdateUI();
	}

	private void UpdateUI () {
		ButtonsSetActive(!alreadySeenAd);
		if(alreadySeenAd) {

			rewardAmountText.text = givenReward.amount.ToString();
			coinIcon.SetActive(givenReward.currency == Currency.Coins);
			crystalIcon.SetActive(givenReward.currency == Currency.Crystals);
		} else {
			// For example, 120 gold against a coin reward of 100 shows the double button; at 100
			// each, the coin button shows instead.
			bool moreCoinsForDoubling = doubleCoins > coinReward;
			doubleCoinsButton.SetActive(moreCoinsForDoubling);
			coinRewardButton.SetActive(!moreCoinsForDoubling);
			doubleRewardButtonText.text = doubleCoins.ToString();
		}
	}

	private void ButtonsSetActive (bool activeSelf) {
		doubleCoinsButton.SetActive(activeSelf);
		coinRewardButton.SetActive(activeSelf);
		crystalRewardButton.SetActive(activeSelf);
	}
}
