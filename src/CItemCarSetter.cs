/*
 * View component that spawns a car model under its position anchor, turned -90 degrees around Y.
 */
using UnityEngine;

public class CItemCarSetter : CItemDublicate {

    public Transform position;

    public void SetCarPref(GameObject car) {
        GameObject.Instantiate(car, position.position, Quaternion.Euler(0, -90, 0), position);
    }

}
