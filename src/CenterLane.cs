/*
 * A lane component that exposes its inspector flags through ILane and offers two geometry helpers.
 * The first gives fixed lateral offsets for four lanes around the center line. The second converts
 * the local path into world-space points packed as Vector4.
 */
using UnityEngine;
using Serialization;

public class CenterLane : MonoBehaviour, ILane
{
    #region ILane
    bool ILane.hasLaneStart
    {
        get
        {
            return hasLaneStart;
        }
    }

    bool ILane.isTwoWayroad
    {
        get
        {
            return isTwoWayRoad;
        }
    }

    bool ILane.isSideRoad
    {
        get
        {
            return isSideRoad;
        }
    }

    #endregion

    #region Inspector
    public bool hasLaneStart;
    public bool hasLaneEnd;
    public bool isTwoWayRoad;
    public bool isSideRoad;
    #endregion

    public Vector3[] path;
    [HideInInspector]
    public Vector3[] worldPath;

    private int length;

    /// <summary>
    /// Offsets are odd multiples of half a lane width, symmetric around the center: with laneWidth
    /// 4 the result is -6, -2, 2, 6.
    /// </summary>
    public float[] GetLaneOffset()
    {
        float[] offset = new float[4];

        offset[0] = -3.0f * RoadManager.laneWidth / 2;
        offset[1] = -1.0f * RoadManager.laneWidth / 2;
        offset[2] =  1.0f * RoadManager.laneWidth / 2;
        offset[3] =  3.0f * RoadManager.laneWidth / 2;
        return offset;
    }

    public Vector4[] PathToWorldPostion3d()
    {
        Vector3 curPos = transform.position;
        length = path.Length;
        Vector4[] posArr = new Vector4[path.Length];
        for (int i = 0; i < length; i++)
        {
            Vector3 pos = path[i];
            // Only x and z are shifted by the object's position. Every point takes the object's
            // own y as its height, and the path point's y is moved into w.
            posArr[i].Set(pos.x + curPos.x, curPos.y, pos.z + curPos.z, pos.y);
        }
        return posArr;
    }
}
