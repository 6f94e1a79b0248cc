using UnityEngine;

/// <summary>
/// Where the auto cars are kept; CarCounter waits while there is none.
/// </summary>
public static class AutoCarRepository
{
    public static Transform carParent;
}
