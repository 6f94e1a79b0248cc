/*
 * Asset for one pickup type: its prefabs, their percentage weights, a chance of spawning nothing,
 * and a hidden probability table.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "PickUpData", menuName = "Calsaza/PickUpData")]
public class PickUpData : ScriptableObject {
	
	public PickUpType pickUp;
	public GameObject[] prefabArr;
	[Tooltip("Sum must equal to 100")]
	public int[] distribution;
	[Range(0, 1)]
	public float zeroProbability;
	
	[HideInInspector]
	public int[] probability;
}
