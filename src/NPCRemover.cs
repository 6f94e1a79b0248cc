/*
 * Checks each second, after a one-second delay, and destroys the root once this car is behind the
 * player on z and the main camera has not rendered it for over 3 seconds.
 */
using UnityEngine;

public class NPCRemover : MonoBehaviour {

	public GameObject root;

	Transform playerCar;
	float lastVisible;
	int cameraId;

	float removeDelay = 3;

	void Start () {
		playerCar = CarCreator.Instance.car.transform;
		lastVisible = Time.time;
		cameraId = Camera.main.GetInstanceID();
		InvokeRepeating("TryRemove", 1, 1);
	}

	void TryRemove() {
		if (CanRemove()) {
			Debug.LogFormat(gameObject, "Removing car diff {0}", Time.time - lastVisible);
			Destroy(root);
		}
	}

	bool CanRemove() {
		bool isCarBehind = transform.position.z < playerCar.position.z;
		bool longTimeFromLastVisible = Time.time - lastVisible > removeDelay;
		return isCarBehind && longTimeFromLastVisible;
	}

	void OnWillRenderObject() {
		// Only main-camera renders count, so other cameras don't keep the car alive.
		if (Camera.current.GetInstanceID() == cameraId) {
			lastVisible = Time.time;
		}
	}
}
