using System;
using UnityEngine;

/// <summary>
/// Where each HUD element of a control scheme sits and whether it shows: the defaults come from the
/// scheme's HUDControlSettings, a position moved in the button-layout editor is kept in PlayerPrefs
/// under "HUD_&lt;scheme&gt;_&lt;element&gt;_x" and "_y".
/// </summary>
public class HUDPositionManager : MonoBehaviour
{
    public static HUDPositionManager Instance;

    public HUDControlSettings[] controlSettings;

    void Awake()
    {
        Instance = this;
    }

    /// <summary>
    /// Item1: the element shows in this scheme; Item2: its position, the saved one if any.
    /// </summary>
    public Tuple<bool, Vector2> LoadPosition(GameControlls controls, HUDElement element)
    {
        var defaults = LoadDefaultPosition(controls, element);
        string key = Key(controls, element);
        if (!PlayerPrefs.HasKey(key + "_x"))
            return defaults;
        var position = new Vector2(PlayerPrefs.GetFloat(key + "_x"), PlayerPrefs.GetFloat(key + "_y"));
        return Tuple.Create(defaults.Item1, position);
    }

    /// <summary>
    /// An element the scheme's settings don't list is hidden.
    /// </summary>
    public Tuple<bool, Vector2> LoadDefaultPosition(GameControlls controls, HUDElement element)
    {
        foreach (var settings in controlSettings)
        {
            if (settings.controllsType != controls)
                continue;
            foreach (var elementSettings in settings.HUDElements)
            {
                if (elementSettings.element == element)
                    return Tuple.Create(elementSettings.isEnabled, elementSettings.position);
            }
        }
        return Tuple.Create(false, Vector2.zero);
    }

    public void SavePosition(GameControlls controls, HUDElement element, Vector2 position)
    {
        string key = Key(controls, element);
        PlayerPrefs.SetFloat(key + "_x", position.x);
        PlayerPrefs.SetFloat(key + "_y", position.y);
    }

    static string Key(GameControlls controls, HUDElement element)
    {
        return "HUD_" + controls + "_" + element;
    }
}
