/*
 * Changes the wheel meshes on a car object to a custom wheel chosen by the inherited index, or
 * restores the original meshes when the index is negative. The wheel MeshFilters, and the meshes
 * they held when first found, are cached for one car object.
 */
using UnityEngine;

/// <summary>
/// Wheels: the meshes of the car object's MeshFilters on children named "Wheel…". -1 puts back the
/// meshes the object came with.
/// </summary>
public class CarWheelSettings : CarCustomSettings
{
    GameObject wheelsOf;
    MeshFilter[] wheels;
    Mesh[] ownMeshes;

    public CarWheelSettings(string id) : base(id, CustomisationType.Wheel)
    {
    }

    protected override void Apply(GameObject car)
    {
        if (car == null)
        {
            return;
        }
        // Only a different car triggers a rescan, so ownMeshes keeps the meshes from before any
        // swap, and -1 can restore them later.
        if (car != wheelsOf)
        {
            FindWheels(car);
        }

        Mesh custom = null;
        if (index >= 0)
        {
            GetRarityIndex(out int rarity, out int rarityIndex);
            custom = CarCustomManager.Instance.GetCustomWheel(rarity, rarityIndex).wheelMesh;
        }
        for (int i = 0; i < wheels.Length; i++)
        {
            wheels[i].mesh = index >= 0 ? custom : ownMeshes[i];
        }
    }

    void FindWheels(GameObject car)
    {
        wheelsOf = car;
        wheels = System.Array.FindAll(car.GetComponentsInChildren<MeshFilter>(true),
            filter => filter.gameObject.name.StartsWith("Wheel"));
        ownMeshes = new Mesh[wheels.Length];
        for (int i = 0; i < wheels.Length; i++)
        {
            ownMeshes[i] = wheels[i].mesh;
        }
    }
}
