/*
 * On every enable, picks one link button: a random first and second check, then a language check,
 * then a fallback.
 */
using System;
using UnityEngine;

public class LinksConditionalButton : ConditionalButtons
{
    public GameObject VKButton;
    public GameObject facebookButton;
    public GameObject moregamesButton;
    public GameObject twitterButton;

    private void Awake()
    {
        SetButtons(moregamesButton, twitterButton, VKButton, facebookButton);
        // Example: the first check passes for 66 of the 100 values; the second check passes for
        // 49; facebook shows when the last two checks also fail.
        SetConditions(showMoreGames, showTwitter, showVK, isNoLeft);
    }
    
    private bool showMoreGames()
    {
        return UnityEngine.Random.Range(0, 100) > 33;
    }

    private bool showTwitter()
    {
        return UnityEngine.Random.Range(0, 100) > 50;
    }

    private bool showVK()
    {
        // VK is shown only when the device language is Russian.
        return Application.systemLanguage == SystemLanguage.Russian;
    }

    private bool isNoLeft()
    {
        return true;
    }
}
