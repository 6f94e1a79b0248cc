/*
 * Shows the bomb countdown. Countdown start enables the component and its panel, countdown stop
 * clears and hides them, and explosion shows "0.00" and hides the dashboard. While enabled, Update
 * sets the ring fill from the normalised time left and writes the seconds with two decimals.
 */
using UnityEngine;
using TMPro;
using UnityEngine.UI;

public class SpeedDisplay : MonoBehaviour, ICarInit {

	public GameObject bombTimerPanel;
	public Image boomImage;
	public Text bombTime;
	public TextMeshProUGUI bombTimeMP;
	public GameObject dashBoard;

	public bool fillType = false;

	private BombTimer bombTimer;

	public void Init (GameObject car, PlayerCarInfo carInfo) {
		bombTimer = GetComponent<BombTimer> ();
		bombTimer.OnExplode += DisableDashboard;
		bombTimer.OnStartCountdown += EnableDisplay;
		bombTimer.OnStopCountdown += DisableDisplay;
		
	}

	void EnableDisplay () {
		enabled = true;
		bombTimerPanel.SetActive (true);
	}

	void DisableDisplay () {
		enabled = false;
		bombTimeMP.text = string.Empty;
		boomImage.fillAmount = 0;
		bombTimerPanel.SetActive (false);
	}

	void DisableDashboard () {
		bombTimeMP.text = "0.00";
		boomImage.fillAmount = 0;
		enabled = false;
		dashBoard.SetActive (false);
		bombTimerPanel.SetActive (false);

	}

	void Update () {
		if (fillType) {
			// With fillType the ring grows as time runs out. Otherwise it shrinks.
			boomImage.fillAmount = 1 - bombTimer.timeLeftNormalised;
		} else {
			boomImage.fillAmount = bombTimer.timeLeftNormalised;
		}
		bombTimeMP.text = bombTimer.timeLeft.ToString ("0.00");


	}
}
