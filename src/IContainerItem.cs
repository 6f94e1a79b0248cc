using UnityEngine;

/// <summary>
/// One item drawn from a container: shown on the train, then granted.
/// </summary>
public interface IContainerItem
{
    ContainerContent Content { get; }
    bool IsAlreadyOwn { get; }

    void ApplyItem();
    GameObject Instantiate(Transform parent, Vector3 position);
    void RemoveInstObject();
}
