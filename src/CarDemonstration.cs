/*
 * Shows a newly obtained car by dropping a crate that holds it and then driving the car out.
 * ShowCar spawns the crate, parents the car to it and gives the car a DemoCar. Demonstrate then
 * hides the buttons panel, waits for the crate's Drop, waits carDelay, waits for DemoCar.Move and
 * shows the panel again. CleanUp is registered for when the BuyRandom menu hides: it sends the
 * camera back through CameraSelector2, stops these coroutines and destroys both tracked crates.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;

public class CarDemonstration : MonoBehaviour
{
    public Transform containerPosition;
    public Transform carPosition;

    public GameObject containerPref;
    public GameObject explosion;
    public GameObject buttonsPanel;

    public AnimationCurve accelCurve;
    public AnimationCurve directionPath;

    public float carDelay;
    public float speed;

    private GameObject car;
    private Container container;
    private DemoCar demoCar;

    /// <summary>
    /// Crate from the previous ShowCar call, kept alongside the current one until the next call or
    /// CleanUp.
    /// </summary>
    private Container oldContainer;

    void Start()
    {
        MenuManager.Instance.menuNavigator
            .AddOnHideEvent(GameMenu.BuyRandom,CleanUp);
    }

    void CleanUp()
    {
        CameraSelector2.Instance.RandomCameraMoveToStart();
        StopAllCoroutines();
        if (container)
        {
            Destroy(container.gameObject);
            container = null;
        }
        if (oldContainer)
        {
            Destroy(oldContainer.gameObject);
            oldContainer = null;
        }
    }
    
    public void ShowCar(GameObject carPrefab)
    {
        Vector3 pos = containerPosition.position;

        // update old container
        if (car != null)
        {
            // Each later crate drops at the previous car's x and z but at containerPosition's
            // height, and the camera moves by that horizontal offset; e.g. spawn (0,10,0) and last
            // car at (5,0,20) give pos (5,10,20) and transition (5,0,20).
            Vector3 old = pos;
            pos.x = car.transform.position.x;
            pos.z = car.transform.position.z;

            Vector3 transition = pos - old;
            demoCar.EnableContactExlosion();
            // The previous crate is kept so CleanUp can destroy it later; the one before it goes now.
            if (oldContainer)
                Destroy(oldContainer.gameObject);
            oldContainer = container;
            CameraSelector2.Instance.RandomCameraMove(transition);
        }

        // set new container
        container = Instantiate(containerPref,
            pos,
            containerPosition.rotation).GetComponent<Container>();

        // set new car

        car = Instantiate(carPrefab,
            container.carPosition.position,
            carPosition.rotation,
            container.transform);

        demoCar = car.AddComponent<DemoCar>();

        demoCar.Init(speed, accelCurve, directionPath, explosion);

        StartCoroutine(Demonstrate());
    }
    
	IEnumerator Demonstrate()
    {
        buttonsPanel.SetActive(false);

        yield return StartCoroutine(container.Drop());

        yield return new WaitForSeconds(carDelay);

        yield return StartCoroutine(demoCar.Move());

        buttonsPanel.SetActive(true);
    }
}
