/*
 * Answers whether the space ahead is clear by casting three rays along the object's forward
 * direction. A short ray checks straight ahead, and longer rays from the left and right lane
 * origins check the neighbouring lanes. Any collider the ray hits counts as blocked. The debug
 * lines only show in the scene view.
 */
using UnityEngine;

public class Lidar : MonoBehaviour
{
    public Transform forwardRay;
    public Transform leftLaneRayPos;
    public Transform rightLaneRayPos;

    /// <summary>
    /// The forward ray reaches 6 units and the lane rays reach 12, so a neighbouring lane must be
    /// clear for twice the distance.
    /// </summary>
    private float forwardRayDistance = 6f;
    private float laneRayDistance = 12f;

    public bool IsForwardClear()
    {
        Debug.DrawLine(forwardRay.position, forwardRay.position + transform.forward * forwardRayDistance);
        // The ray uses the object's forward direction, not the direction of forwardRay, so only
        // the origin Transform's position matters.
        var isCollided = Physics.Raycast(forwardRay.position, transform.forward, forwardRayDistance);
        return !isCollided;
    }

    public bool IsLeftLaneClear()
    {
        Debug.DrawLine(leftLaneRayPos.position, leftLaneRayPos.position + transform.forward * laneRayDistance, Color.blue);
        var isCollided = Physics.Raycast(leftLaneRayPos.position, transform.forward, laneRayDistance);
        return !isCollided;
    }

    public bool IsRightLaneClear()
    {
        Debug.DrawLine(rightLaneRayPos.position, rightLaneRayPos.position + transform.forward * laneRayDistance, Color.blue);
        var isCollided = Physics.Raycast(rightLaneRayPos.position, transform.forward, laneRayDistance);
        return !isCollided;

    }
    
}
