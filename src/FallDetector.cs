/*
 * Explodes the car's bomb when its height changes by more than maxDiffY on every physics step for
 * longer than maxTimeFalling seconds. A single calm step resets the timer, and maxDiffY applies
 * per fixed step, not per second.
 */
using UnityEngine;

public class FallDetector : MonoBehaviour, ICarInit {

	private Transform carTranform;

    public float maxDiffY;
    public float maxTimeFalling;

    private float lastY;
    private float timeFalling;

    public void Init (GameObject car, PlayerCarInfo carInfo)
    {
		carTranform = car.transform;
        enabled = true;
    }

    private void FixedUpdate()
    {
			
		var currY = carTranform.position.y;
        if (Mathf.Abs(currY - lastY) > maxDiffY)
            timeFalling += Time.fixedDeltaTime;
        else
            timeFalling = 0;

        lastY = currY;
        if (timeFalling > maxTimeFalling)
        {
			Debug.Log("Died because of fall");
			GetComponent<BombTimer>().Explode();
		}
	}
}
