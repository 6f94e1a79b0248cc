/*
 * Caches the BombTimer on this object and enables the component when Init runs.
 */
using UnityEngine;

public class InstaKill : MonoBehaviour, ICarInit {

    private BombTimer bombTimer;

    public void Init (GameObject car, PlayerCarInfo carInfo)
    {
        bombTimer = GetComponent<BombTimer>();
        enabled = true;

    }
}
