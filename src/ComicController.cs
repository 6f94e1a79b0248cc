/*
 * Shows the comic on the first start and stores that it was shown, so every later start hides it
 * instead. ShowComic and HideComic switch the comic and its show and hide buttons together, and
 * they track the state that IsShowingComic returns. HideComic also calls onHideComic when a
 * handler is set, including the hide done in Start.
 */
using System;
using UnityEngine;

public class ComicController : MonoBehaviour
{
    public GameObject comic;
    public GameObject showButton;
    public GameObject hideButton;
    public Action onHideComic;

    private bool isShowingComic;

    // Start is called before the first frame update
    void Start()
    {
        if (!Storage.Get(KeysBool.ShowedComic, false))
        {
            Storage.Set(KeysBool.ShowedComic, true);
            ShowComic();
        }
        else
        {
            HideComic();
        }
    }

    public bool IsShowingComic()
    {
        return isShowingComic;
    }

    public void HideComic()
    {
        Debug.Log("Hiding comic");

        isShowingComic = false;
        showButton.SetActive(true);
        hideButton.SetActive(false);
        comic.SetActive(false);
        if (onHideComic != null)
            onHideComic();
    }


    public void ShowComic()
    {
        Debug.Log("Showing comic");
        isShowingComic = true;

        showButton.SetActive(false);
        hideButton.SetActive(true);
        comic.SetActive(true);
    }

}
