/*
 * Plays a scripted intro drive before the match starts. Each frame it takes the heading from
 * directionPath at curve time t, moves the car forward by accelCurve's value, and turns the wheels
 * to match. When t passes the last key, it calls GameManager.StartGame. Init starts this drive
 * automatically except on the first game start, when MoveProcess has to be called from elsewhere.
 */
using UnityEngine;
using System.Collections;

public class DriveStartMover : MonoBehaviour, ICarInit {

	public AnimationCurve accelCurve;	
	public AnimationCurve directionPath;

	[Range(0.01f, 2)]
	public float speed;

	private CarControllerTest controller;
	private Transform carTransform;

	float t;

	public void Init (GameObject car, PlayerCarInfo carInfo) {

		carTransform = car.transform;
		controller = car.GetComponent<CarControllerTest> ();
		t = 0;

		Debug.Log ("CarInit.DriveStart isFirstGame= " + GameManager.isGameFirstStart);
		if (!GameManager.isGameFirstStart) {
			MoveProcess ();
		}
	}

	public void MoveProcess () {
		StartCoroutine (InitialMove ());
	}




	IEnumerator InitialMove () {
		// The end time comes from directionPath's last key, so that curve must have at least one
		// key.
		var maxT = directionPath.keys [directionPath.length - 1].time;
		var angle = -90f;

		while (t < maxT) {
			carTransform.rotation = Quaternion.Euler (new Vector3 (0, directionPath.Evaluate (t), 0));
			carTransform.position += carTransform.forward * accelCurve.Evaluate (t) * Time.deltaTime;

			// Distance is converted to wheel degrees as distance divided by 2π and multiplied by
			// 360, which treats the wheel radius as 1. The angle starts at -90.
			angle += accelCurve.Evaluate (t) * Time.deltaTime / (2 * Mathf.PI) * 360;

			controller.RotateWheels (angle);


			// speed stretches curve time only. Distance per frame still comes from accelCurve
			// multiplied by deltaTime.
			t += Time.deltaTime * speed;
			yield return null;
		}

		GameManager.Instance.StartGame ();
	}
}
