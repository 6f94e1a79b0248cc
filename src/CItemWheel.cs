/*
 * Creates a wheel item through the base class, then gives it the mesh of the custom wheel found by
 * rarity and index.
 */
using UnityEngine;

public class CItemWheel : ContainerCustomisationItem
{
    public CItemWheel(int rarity, GameObject pref) : base(rarity, pref, ContainerContent.Wheels, CustomisationType.Wheel, 1)
    {

    }

    public override GameObject Instantiate(Transform parent, Vector3 position)
    {
        GameObject go = base.Instantiate(parent, position);

        CarWheelCustomisation wheel = CarCustomManager.Instance.GetCustomWheel(rarity, index);

        // The created object needs a CItemWheelSetter component, or this line throws.
        go.GetComponent<CItemWheelSetter>().SetWheel(wheel.wheelMesh);

        return go;
    }
}
