/*
 * A plain holder of six world positions, with no logic.
 */
using UnityEngine;

public class RoadFillerDebugInfo {
	public Vector3 spawnPosition;
	public Vector3 nearestRoadPoint;
	public Vector3 spawnLineStart;
	public Vector3 spawnLineEnd;
	public Vector3 forwardPoint;
	public Vector3 intersectionPoint;
}
