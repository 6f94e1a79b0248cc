/*
 * Computes garage slot positions. Common and special cars each start from their own base
 * transform, captured once in Awake, and each later slot is 5 units further along z.
 */
using UnityEngine;

public class GarageCarPosition : MonoBehaviour
{
    public static Vector3 carOffset = new Vector3(0f, 0f, 5f);

    public static GarageCarPosition Instance;

    public Transform carBaseTransform;

    public Transform specialCarBaseTransform;

    Vector3 carBasePosition;
    Vector3 specialCarBasePosition;

    void Awake()
    {
        Instance = this;
        carBasePosition = carBaseTransform.position;
        specialCarBasePosition = specialCarBaseTransform.position;
    }

    public Vector3 GetCarPosition(int index, bool isCommonCar)
    {
        if (isCommonCar)
            return carBasePosition + index * carOffset;
        
        return specialCarBasePosition + index * carOffset;
        
    }
}
