using System;
using UnityEngine;

/// <summary>
/// One camera view: offset from the followed car, rotation as Euler angles, field of view, and the
/// fog start and far clip distances used while playing.
/// </summary>
[Serializable]
public class CameraOffset
{
    public Vector3 position;
    public Vector3 rotation;
    public float fov;
    public float fogDistance;
    public float clipingPlane;
}
