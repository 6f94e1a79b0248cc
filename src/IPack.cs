using UnityEngine;

/// <summary>
/// A run of road blocks: MoveNext steps to the next block, false when the pack is done.
/// </summary>
public interface IPack
{
    GameObject Current { get; }

    bool MoveNext();
    void Reset();
}
