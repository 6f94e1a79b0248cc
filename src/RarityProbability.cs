using System;
using UnityEngine;

/// <summary>
/// Rarity table of a container pack: a weight for each rarity index, and for each rarity the
/// currency amount bounds (x inclusive, y exclusive) of coins, crystals and skill points.
/// </summary>
[Serializable]
public class RarityProbability
{
    [Tooltip("Weight of each rarity index; index 0 is the most common")]
    public int[] distribution;

    public Vector2[] coinsAmount;
    public Vector2[] crystalsAmount;
    public Vector2[] skillsAmount;

    /// <summary>
    /// Draws a rarity index with a chance proportional to its weight, e.g. weights 60, 30, 10 give
    /// index 2 one time in ten. Every content kind uses the same weights. Gives -1 when there are no
    /// weights, and the last index when they are all zero.
    /// </summary>
    public int GetRarity(ContainerContent content)
    {
        int total = 0;
        for (int i = 0; i < distribution.Length; i++)
        {
            total += distribution[i];
        }

        int roll = UnityEngine.Random.Range(0, total);
        for (int i = 0; i < distribution.Length; i++)
        {
            if (roll < distribution[i])
            {
                return i;
            }
            roll -= distribution[i];
        }
        return distribution.Length - 1;
    }
}
