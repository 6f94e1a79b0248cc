/*
 * Base for a group of mutually exclusive buttons: subclasses supply buttons and conditions in
 * matching order. On every refresh the button at the index of the first true condition is the only
 * one shown.
 */
using System;
using UnityEngine;

public class ConditionalButtons : MonoBehaviour
{
	protected GameObject[] buttonArr;
	protected Func<bool>[] conditionsArr;

	protected void SetButtons(params GameObject[] buttons)
	{
		buttonArr = buttons;
	}

	protected void SetConditions(params Func<bool>[] conditions)
	{
		conditionsArr = conditions;
	}

	protected void UpdateButtons()
	{
		var curChoice = 0;
		// Conditions are tested in order and testing stops at the first true one. Example: results
		// false, true, true show button 1 only. If none is true, the index equals the condition
		// count and no button at a lower index is shown.
		for (; curChoice < conditionsArr.Length; curChoice++)
		{
			if (conditionsArr[curChoice]()) break;
		}

		for (var i = 0; i < buttonArr.Length; i++)
		{
			buttonArr[i].SetActive(i == curChoice);
		}
	}

	protected virtual void OnEnable()
	{
		UpdateButtons();
	}
}
