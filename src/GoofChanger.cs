/*
 * Picks a random road direction for the RoadFillerParams on the same object when the randomiser
 * flag is set.
 */
using UnityEngine;
using UnityEngine.UI;

public class GoofChanger : MonoBehaviour
{
    public Mesh mesh;
    public GameObject carMesh;
    private RoadFillerParams roadParams;

    public bool enableRundomiser;
    
    private void Awake()
    {
        roadParams = GetComponent<RoadFillerParams>();
        // The integer Random.Range excludes its upper bound, so direction is 0, 1 or 2. It is
        // rolled even when the randomiser is off.
        int direction = Random.Range(0, 3);
        
        if(enableRundomiser)
            roadParams.roadDirection = (RoadDirection)direction;
    }
}
