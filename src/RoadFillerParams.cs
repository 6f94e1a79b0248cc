/*
 * Inspector settings for filling roads with traffic: how direction is chosen, spawn spacing, fill
 * percentages per direction and block size range; test mode overwrites several of them.
 */
using UnityEngine;

public class RoadFillerParams : MonoBehaviour {
	public bool randomDirection;
	public bool orderedDirection;

	public RoadDirection roadDirection;
	[HideInInspector]
	public bool isEnabled = true;

	[Range(0, 10)]
	public float spawnWindow;
	[Range(2, 5)]
	public float carHalfSize;

	[Range(0,100)]
	public int fillPersentFrw;
	[Range(0,100)]
	public int fillPersentBwd;
	[Range(0,100)]
	public int fillTwoWayFrw;
	[Range(0,100)]
	public int fillTwoWayBcw;

	[Range(0,16)]
	public int blockFillMin;
	[Range(0,16)]
	public int blockFillMax;
}
