/*
 * On enable, gives the material field to each direct child that has a MeshRenderer; deeper
 * descendants keep their own material.
 */
using UnityEngine;

public class MaterialSetter : MonoBehaviour
{
    [HideInInspector]
    public Material material;

    void OnEnable()
    {
        for(int i = 0; i < transform.childCount; ++i)
        {
            MeshRenderer mr = transform.GetChild(i).GetComponent<MeshRenderer>();
            if(mr != null)
            {
                mr.material = material;
            }
        }
    }
}
