/*
 * Test driver that moves the car along world Z at a fixed speed and eases X and Y toward nearby
 * road points. OnPlayerStart takes the newest road and enables the component in test mode. Update
 * turns the component off once test mode ends. Init must run first so that the car transform is
 * set.
 */
using UnityEngine;

public class TestCarMove : MonoBehaviour, IPlayerStart, ICarInit
{
    public float speed;

    private Transform carTransform;
    private Road3d road;
    private int lastIndex;
    private float offsetX;
    private float offsetY;

    public void Init(GameObject car, PlayerCarInfo carInfo)
    {
        carTransform = car.transform;
    }

    public void OnPlayerStart()
    {
        road = RoadManager.Instance.LastRoad();
        if (GameManager.Instance.makeTest)
        {
            enabled = true;
        }
    }

    void Update()
    {
        var position = carTransform.position;
        var index = GetNextIndex();
        lastIndex = index;

        if (road.HasPoint(index))
        {
            var point = road.GetPoint(index);
            var angle = road.GetAngle(index);
            // Only nearly straight points within 20 units replace the target, so curves keep the
            // last one.
            if (Mathf.Abs(angle) < 0.5f && Vector3.Distance(point, position) < 20)
            {
                offsetX = point.x;
                offsetY = point.y;
            }
        }
        
        position += speed * Time.deltaTime * Vector3.forward;
        // Y eases twice as fast as X toward the stored target.
        position.x = Mathf.Lerp(position.x, offsetX, Time.deltaTime * 2);
        position.y = Mathf.Lerp(position.y, offsetY, Time.deltaTime * 4);

        carTransform.position = position;

        if (!GameManager.Instance.makeTest)
        {
            enabled = false;
        }
    }

    private int GetNextIndex()
    {
        int result = lastIndex;

        float z = carTransform.position.z;
        // Starts from the last index and only moves forward, skipping points behind the car.
        while (road.HasPoint(result) && road.GetPoint(result).z < z)
        {
            result = result + 1;
        }

        return result;
    }
}
