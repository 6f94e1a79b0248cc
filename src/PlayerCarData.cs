using UnityEngine;

/// <summary>
/// One player car as set up in the editor: its play and garage models, look, size class, skill
/// limits, fixed parameters and price bracket. GarageCarData turns each into a PlayerCarInfo.
/// </summary>
[CreateAssetMenu(fileName = "PlayerCarData", menuName = "Calsaza/PlayerCarData")]
public class PlayerCarData : ScriptableObject
{
    /// <summary>
    /// Also the PlayerPrefs key of the car's ownership and the prefix of its skill and
    /// customisation keys.
    /// </summary>
    public string id;

    public GameObject car;
    public GameObject carModel;

    public Color defaultColor;
    public Material decalMaterial;

    public PlayerCarSize playerCarSize;

    public int startHealthLevel;
    public int maxHealthLevel;
    public int maxRocketLevel;
    public int maxNitroLevel;

    public int cruiseSpeed;
    public int acceleration;
    public int mass;

    public PriceBracket priceBracket;
}
