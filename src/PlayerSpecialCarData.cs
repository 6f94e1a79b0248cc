/*
 * Separate asset menu entry for special cars; it adds nothing to PlayerCarData.
 */
using CarSkillCountersComponents;
using UnityEngine;

[CreateAssetMenu(fileName = "PlayerCarData", menuName = "Calsaza/PlayerSpecialCarData")]
public class PlayerSpecialCarData : PlayerCarData
{
    
}
