/*
 * Moves a car kinematically by turning it about its up axis and then stepping it forward, with no
 * physics. Angle and speed are applied per call, not per second.
 */
using UnityEngine;

public class CarControllerTranslator : MonoBehaviour, ICarController
{
    public float speed;
    
    public void Move(float angle, bool isBrake)
    {
        transform.Rotate(0, angle, 0);
        // Braking only skips the forward step; the turn still happens.
        if(!isBrake)
            transform.Translate(0,0,speed);
        Debug.DrawLine(transform.position,transform.position+5*transform.forward);

    }

    public void Init(bool isBackwardCar)
    {
    }
}
