/*
 * Holds the NPC type that other components read to choose their behaviour.
 */
using UnityEngine;

public class NPCInfo : MonoBehaviour
{
	public NPCType npc;
}
