/*
 * Shows the car speed as integer text and a fill bar, redrawing only when the speed differs from
 * the last frame. The fill is speed divided by (maxValue − minValue), so minValue widens the range
 * but is not subtracted.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class Speedomtr : MonoBehaviour, ICarInit {

	public Text speedText;
	public TextMeshProUGUI speedTextMP;

	private CarControllerTest carController;

	float lastSpeed;
	public Image speedLine;

	public float minValue;
	public float maxValue = 125f;


	public void Init (GameObject car, PlayerCarInfo carInfo) {
		carController = car.GetComponent<CarControllerTest> ();
		enabled = true;
	}

	float SpeedToAngle (float speed) {
		var spdNorm = speed / (maxValue - minValue);
		// Maps 0 to 90° and a full range to -90°.
		return -(spdNorm * 180 - 90);
	}

	float SpeedToFill (float speed) {
		return speed / (maxValue - minValue);
	}

	void Update () {

		var currSpeed = carController.CurrentSpeed;
		if (lastSpeed != currSpeed) {
			
			speedTextMP.text = ((int)currSpeed).ToString ();
			lastSpeed = currSpeed;

			// With minValue 0 and maxValue 125, a speed of 62.5 gives a fill of 0.5.
			speedLine.fillAmount = SpeedToFill (currSpeed);

		}



	}
}
