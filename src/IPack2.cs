using UnityEngine;

/// <summary>
/// Hands out the next element to generate.
/// </summary>
public interface IPack2
{
    GameObject NextElement();
}
