/*
 * Puts the HUD layout editor into edit mode: each control becomes draggable, and a dropdown picks
 * which control scheme's layout is edited. On each scheme switch the current element positions are
 * saved under the old scheme, then the stored type and the car's controls are updated and the new
 * scheme's layout is loaded. The layout is also saved when the editor is disabled.
 */
using Firebase.Analytics;
using UnityEngine;
using UnityEngine.UI;

public class ButtonSettings : MonoBehaviour
{
    private ButtonSettingsLoader settingsLoader;

    public Dropdown dropdown;

    private GameControlls curControls;
    
    void Awake()
    {
        // The loader must sit on the same GameObject and is needed before MakeDraggable, which
        // reads its element list.
        settingsLoader = GetComponent<ButtonSettingsLoader>();
        MakeDraggable();
        dropdown.onValueChanged.AddListener(OnControlsChange);
    }
    
    public void LoadDefaultPositon()
    {
        settingsLoader.LoadDefaultSettings(curControls);
    }

    void OnControlsChange(int controlsIndex)
    {
        // The save must come before curControls changes; otherwise the edited layout would be
        // stored under the newly chosen scheme.
        SavePosition(curControls);
        curControls = (GameControlls)controlsIndex;
        Storage.Set(KeysInt.ControllType, controlsIndex);
        CarCreator.Instance.GetComponent<CarUserControl>().LoadContolls();
        settingsLoader.LoadSettings(curControls);
    }

    void MakeDraggable()
    {
        // Every listed element gets a DraggableButton and its Init call, which turns on its
        // outline and records the screen size.
        foreach (var el in settingsLoader.elementPositions)
        {
            var button = (el.gameObject).AddComponent<DraggableButton>();
            button.Init();
        }
    }

    private void OnEnable()
    {
        FirebaseAnalytics.LogEvent("set_controls_position");
        // Setting the dropdown fires OnControlsChange, which loads the stored type; curControls is
        // set first so the shown layout is saved under its own type.
        var controlType = Storage.Get(KeysInt.ControllType, 0);
        curControls = (GameControlls)controlType;
        dropdown.value = controlType;
    }

    private void OnDisable()
    {
        SavePosition(curControls);
    }

    private void SavePosition(GameControlls controls)
    {
        Debug.Log("Saving Position");
        // Array index i is cast to HUDElement, so elementPositions must follow the HUDElement
        // order given in the loader's tooltip.
        for(int i = 0; i < settingsLoader.elementPositions.Length; i++)
        {
            HUDPositionManager.Instance.SavePosition(controls, (HUDElement)i, 
                settingsLoader.elementPositions[i].anchoredPosition);
        }
    }
}
