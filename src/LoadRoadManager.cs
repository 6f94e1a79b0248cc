/*
 * Starts the loading scene: builds the road, points the follow camera at the demo car, then sets
 * the car moving.
 */
using UnityEngine;

public class LoadRoadManager : MonoBehaviour
{
    private LoadRoadCreator loadRoadCreator;
    public GameObject demoCar;
    
    // Start is called before the first frame update
    void Start()
    {
        loadRoadCreator = GetComponent<LoadRoadCreator>();
        
        loadRoadCreator.Init();

        // LoadCameraFollow.Instance is assigned in Awake, which runs before any Start, so it is
        // available here.
        LoadCameraFollow.Instance.SetCarToFollow(demoCar.transform);
        demoCar.GetComponent<LoadCar>().Init();
    }
}
