/*
 * Maps each menu to a toggle so the toggle for a menu can be switched on when that menu is shown.
 * Awake pairs the two inspector arrays by index, and SetHighlight then looks a menu up in that
 * map.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ButtonHighlighter : MonoBehaviour
{
	public GameMenu[] buttonMenus;
	public Toggle[] toggleButtons;

	private Dictionary<GameMenu, Toggle> dict;

	void Awake()
	{
		dict = new Dictionary<GameMenu, Toggle>();
		// Pairing is by index, so toggleButtons needs at least as many entries as buttonMenus, and
		// a repeated menu keeps the toggle paired with its last occurrence.
		for (var i = 0; i < buttonMenus.Length; i++)
		{
			dict[buttonMenus[i]] = toggleButtons[i];
		}
	}

	public void SetHighlight(GameMenu menu)
	{
		// Menus with no paired toggle are ignored instead of throwing.
		if (!dict.ContainsKey(menu))
		{
			return;
		}
		dict[menu].isOn = true;
	}
}
