/*
 * Keeps the camera at a fixed offset from a car, measured at the moment the car is assigned. Runs
 * in LateUpdate, after the car has moved in Update.
 */
using UnityEngine;

public class LoadCameraFollow : MonoBehaviour
{

    public static LoadCameraFollow Instance;

    private Transform car;
    private Vector3 offset;

    private void Awake()
    {
        Instance = this;
    }

    public void SetCarToFollow(Transform car)
    {
        this.car = car;
        // The offset is taken from where both are right now, so the camera keeps its current
        // framing.
        this.offset = transform.position - car.position;
    }

    // Update is called once per frame
    void LateUpdate()
    {
        // car is null until SetCarToFollow has been called.
        transform.position = car.position + offset;
    }
}
