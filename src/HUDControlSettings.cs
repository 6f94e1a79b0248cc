/*
 * Defines a layout asset holding, for one control type, each HUD element's position and whether it
 * is shown. It can be created from the editor's asset menu.
 */
using System;
using UnityEngine;

[CreateAssetMenu(fileName = "ControlsSettings", menuName = "Calsaza/ControlsSettings")]
public class HUDControlSettings : ScriptableObject
{
    public GameControlls controllsType;

    public HUDElementSettings[] HUDElements;
}

[Serializable]
public class HUDElementSettings
{
    public HUDElement element;
    public Vector2 position;
    public bool isEnabled;

    [HideInInspector]
    public string name = "ElementSettings";
}
