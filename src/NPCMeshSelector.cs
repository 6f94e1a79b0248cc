/*
 * Gives an NPC car a random mesh and records its colour; meshes past the end of the colour list
 * get NoColor.
 */
using UnityEngine;

public class NPCMeshSelector : MonoBehaviour {
	public Mesh[] meshArr;
	public CarColor[] carColor;
    public MeshFilter meshFilter;

    public int Count { get { return meshArr.Length; } }

    public CarColor color {get; private set;}

    void Start () {
        
    }

	public void Select() {
		Select(Random.Range(0, Count));
	}

    void Select(int index) {
		meshFilter.mesh = meshArr[index];
        color = index >= carColor.Length ? CarColor.NoColor : carColor[index];
    }

}
