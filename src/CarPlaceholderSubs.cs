/*
 * When the object becomes visible, refreshes the position from LazyLaneFollow and compares the
 * distance it returns with a reveal threshold of 1 before substituting the car.
 */
using UnityEngine;

public class CarPlaceholderSubs : MonoBehaviour
{
    private LazyLaneFollow laneFollow;
    private float revealDistance = 1; //1 метр перед камерой, дабы не было видно запихиван
    private void Awake()
    {
        laneFollow = GetComponent<LazyLaneFollow>();
    }

    public void BecameVisible()
    {
        var dist = laneFollow.UpdatePosition();
        if(dist<=revealDistance)
            SubsCar();
    }

    private void SubsCar()
    {
        
    }
}
