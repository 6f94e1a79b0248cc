/*
 * Asset listing the container packs; one is drawn at random for each opening.
 */
using UnityEngine;


[CreateAssetMenu(fileName = "ContainerPackArr", menuName = "Calsaza/ContainerPackArr")]
public class ContainerPackArr : ScriptableObject {
    public ContainerPack[] arr;
}
