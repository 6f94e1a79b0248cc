/*
 * Tracks which lane, from 0 to 4, an object is in, counting left as an increasing index. It also
 * reports how far the object is from its starting lane.
 */
using UnityEngine;

public class LaneController : MonoBehaviour
{
    public int startLane;
    public bool isForwardDirection;
    private int minLane = 0;
    private int curLane;
    private int maxLane = 4;

    // Start is called before the first frame update
    void Start()
    {
        // curLane is set in Start, so queries before Start see lane 0.
        curLane = startLane;
    }
    
    #region Непосредственное взаимодействия с полосами
    /// <summary>
    /// Returns the sign of the index change that leads back to the start lane: -1 when the object
    /// is left of it, 1 when it is right of it, 0 when it is on it.
    /// </summary>
    public int isOnPreferedLane()
    {
        if (curLane > startLane)
            return -1;
        if (curLane < startLane)
            return 1;
        return 0;
    }

    public bool HasLanesToLeft()
    {
        return curLane < maxLane;
    }

    public bool HasLanesToRight()
    {
        return curLane > minLane;
    }

    /// <summary>
    /// No bounds check here; callers use HasLanesToLeft and HasLanesToRight to keep the index
    /// within 0 to 4.
    /// </summary>
    public void MoveCurLaneToLeft()
    {
        curLane++;
    }
    public void MoveCurLaneToRight()
    {
        curLane--;
    }
    #endregion Непосредственное взаимодействия с полосами
}
