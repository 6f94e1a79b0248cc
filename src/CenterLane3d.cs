/*
 * A lane component with a four-component path that exposes its inspector flags through ILane. It
 * returns four lateral lane offsets, taken from a two-value custom table when one is set and from
 * half-lane spacing otherwise. It also translates the path into world space and caches the result
 * in worldPath.
 */
using UnityEngine;
using Serialization;

public class CenterLane3d : MonoBehaviour, ILane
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

    public Vector4[] path;
    [HideInInspector]
    public Vector4[] worldPath;
    public float[] customOffset;

    private int length;

    public float[] GetLaneOffset()
    {
        // A customOffset of exactly two values is mirrored into four, outer value first: {5, 2}
        // gives -5, -2, 2, 5. A null table or any other length falls back to the default spacing.
        if (customOffset != null && customOffset.Length == 2)
        {
            float[] cusOffset = new float[4];
            cusOffset[0] = -customOffset[0];
            cusOffset[1] = -customOffset[1];
            cusOffset[2] = customOffset[1];
            cusOffset[3] = customOffset[0];
            return cusOffset;
        }


        float[] offset = new float[4];

        offset[0] = -3.0f  * RoadManager.laneWidth / 2;
        offset[1] = -1.0f  * RoadManager.laneWidth / 2;
        offset[2] =  1.0f  * RoadManager.laneWidth / 2;
        offset[3] =  3.0f  * RoadManager.laneWidth / 2;
        return offset;
    }

    public Vector4[] PathToWorldPostion3d()
    {
        // Converting the position to Vector4 sets its w to 0. Adding it therefore offsets x, y and
        // z and leaves each path point's w unchanged.
        Vector4 curPos = transform.position;
        length = path.Length;
        worldPath = new Vector4[path.Length];
        for (int i = 0; i < length; i++)
        {
            worldPath[i] = path[i] + curPos;
        }
        return worldPath;
    }
}
