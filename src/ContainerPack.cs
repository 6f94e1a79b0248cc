/*
 * Asset that describes one container: a rarity probability table and the list of content slots it
 * holds.
 */
using UnityEngine;



[System.Serializable]
[CreateAssetMenu(fileName = "ContainerPack", menuName = "Calsaza/ContainerPack")]
public class ContainerPack : ScriptableObject {
    public RarityProbability rarity;
    public ContainerContent[] pack;
}
