using UnityEngine;

/// <summary>
/// The lane path of a road segment.
/// </summary>
public interface ILane
{
    bool hasLaneStart { get; }
    bool isTwoWayroad { get; }
    bool isSideRoad { get; }

    float[] GetLaneOffset();
    Vector4[] PathToWorldPostion3d();
}
