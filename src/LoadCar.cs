/*
 * Moves the object forward along its local z axis at speed units per second once Init enables the
 * component.
 */
using UnityEngine;

public class LoadCar : MonoBehaviour
{
    public float speed;

    public void Init()
    {
        enabled = true;
    }

    private void Update()
    {
        transform.Translate(0,0,Time.deltaTime * speed);
    }

}
