using UnityEngine;

/// <summary>
/// Takes a generated element and gives back the object to use further.
/// </summary>
public interface IAugmentor2
{
    GameObject Augment(GameObject element);
}
