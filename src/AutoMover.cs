/*
 * Moves an object forward along its local z axis and shifts it sideways by one lane width. Each
 * lane change is reported to the LaneController on the same object, so its lane count follows the
 * x position. MoveForward must be called every frame. MoveToLeftLane is a coroutine to be run with
 * StartCoroutine. MoveToRightLane jumps in a single call.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;
using Random = UnityEngine.Random;

public class AutoMover : MonoBehaviour
{
    private LaneController laneController;
    /// <summary>
    /// Forward speed in local units per second, because MoveForward scales it by Time.deltaTime.
    /// </summary>
    public float speed = 30;
    /// <summary>
    /// Sideways distance of one lane change; at laneSpeed 5 a left change of 2.6 takes about 0.52
    /// seconds.
    /// </summary>
    private float laneWidth = 2.6f;
    private float laneSpeed = 5f;
    void Start()
    {
        // Found in Start, so lane methods called before Start would find laneController null.
        laneController = GetComponent<LaneController>();
    }

    public void MoveForward()
    {
        transform.localPosition += new Vector3(0, 0, speed * Time.deltaTime);
    }

    public IEnumerator MoveToLeftLane()
    {
        // Left means decreasing local x, while LaneController counts left as an increasing lane
        // index.
        float endPositionX = transform.localPosition.x - laneWidth;
        // The loop ends as soon as x reaches or passes the target, so x can end up to one frame's
        // step beyond it.
        while (transform.localPosition.x > endPositionX)
        {
            transform.localPosition += new Vector3(-laneSpeed * Time.deltaTime, 0, 0);
            yield return null;
        }
        // The lane index is updated only after the slide has finished.
        laneController.MoveCurLaneToLeft();
        yield return null;
    }

    public void MoveToRightLane()
    {
        // Unlike the left move, this is an instant jump of one full lane width to the right.
        transform.localPosition += new Vector3(laneWidth, 0, 0);
        laneController.MoveCurLaneToRight();
    }
}
