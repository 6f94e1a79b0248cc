/*
 * Asset that holds the prefab used to display each kind of container prize; GenerateItem picks one
 * per content type.
 */
using UnityEngine;


[CreateAssetMenu(fileName = "ContainerObjects", menuName = "Calsaza/ContainerObjects")]
public class ContainerGameObjects : ScriptableObject {
    public GameObject car;
    public GameObject wheel;
    public GameObject decal;
    public GameObject color;
    public GameObject coin;
    public GameObject crystal;
    public GameObject skill;
}
