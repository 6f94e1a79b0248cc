/*
 * Applies a stored or default HUD layout to a fixed list of controls. For each element,
 * HUDPositionManager returns an enabled flag and a position. Disabled elements are hidden, and
 * enabled ones are moved. On enable it loads the layout of the stored control type, with type 0
 * when none is stored.
 */
using UnityEngine;

public class ButtonSettingsLoader : MonoBehaviour
{
    [Tooltip("FireButton, BoostButton, DashBoard, Wheel, LeftArrow, RightArrow")]
    public RectTransform[] elementPositions;

    private void OnEnable()
    {
        var curType = Storage.Get(KeysInt.ControllType, 0);
        LoadSettings((GameControlls)curType);
    }

    public void LoadSettings(GameControlls controls)
    {
        Debug.Log("Loading settings");
        // The loop index doubles as the HUDElement value, so array order must match the enum.
        for (int i = 0; i < elementPositions.Length; i++)
        {
            var position = HUDPositionManager.Instance.LoadPosition(controls, (HUDElement)i);
            ConfigElement(elementPositions[i], position.Item1, position.Item2);
        }
    }

    private void ConfigElement(RectTransform element, bool isEnabled, Vector2 position)
    {
        element.gameObject.SetActive(isEnabled);
        // A hidden element keeps its last anchored position; only enabled elements are moved.
        if (isEnabled)
        {
            element.anchoredPosition = position;
        }
    }

    public void LoadDefaultSettings(GameControlls controls)
    {
        Debug.Log("Loading settings");
        for (int i = 0; i < elementPositions.Length; i++)
        {
            var position = HUDPositionManager.Instance.LoadDefaultPosition(controls, (HUDElement)i);
            ConfigElement(elementPositions[i], position.Item1, position.Item2);
        }
    }
}
