/*
 * Replaces the shown wheel mesh, alongside the inherited duplicate display.
 */
using UnityEngine;

public class CItemWheelSetter : CItemDublicate
{
    public MeshFilter wheelMeshFilter;

    public void SetWheel(Mesh wheelMesh)
    {
        wheelMeshFilter.mesh = wheelMesh;
    }
}
