/*
 * Menu state machine keyed by menu id. Each registered menu has a GameObject and four per-menu
 * events, plus two global events that receive the id and whether it is a popup. EnterMenu starts a
 * fresh history with one menu, ShowMenu hides the current menu and pushes another, ShowPopUp
 * layers a popup over the current one, and GoBack closes the popup or returns to the previous
 * menu. The default value of M stands for no current menu.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;


public class MenuNavigator<M> where M : IComparable {

    /// <summary>
    /// One GameObject per menu id; AddMenu also creates that id's four event entries.
    /// </summary>
    Dictionary<M, GameObject> menuDic;

    Dictionary<M, UnityEvent> onShowMenu;
    Dictionary<M, UnityEvent> onHideMenu;
    Dictionary<M, UnityEvent> onEnterMenu;
    Dictionary<M, UnityEvent> onExitMenu;
    /// <summary>
    /// Global listeners receive the menu id and whether it was shown or hidden as a popup.
    /// </summary>
    MenuEvent onShowMenuEvent;
    MenuEvent onHideMenuEvent;

    MenuStack<M> menuStack;
    /// <summary>
    /// default(M) means no menu is current, and ShowMenu does nothing in that state.
    /// </summary>
    M currentMenu;
    bool isPopUpOpen;

    public MenuNavigator() {
        menuDic = new Dictionary<M, GameObject>();

        onShowMenu = new Dictionary<M, UnityEvent>();
        onHideMenu = new Dictionary<M, UnityEvent>();
        onEnterMenu = new Dictionary<M, UnityEvent>();
        onExitMenu = new Dictionary<M, UnityEvent>();

        onShowMenuEvent = new MenuEvent();
        onHideMenuEvent = new MenuEvent();

        // History capacity of 50 entries.
        menuStack = new MenuStack<M>(50);

        isPopUpOpen = false;
    }

    public class MenuEvent : UnityEvent<M, bool> { }

    public void EnterMenu(M id) {
        Debug.Log("EnterMenu: " + id);
        // Any open popup closes first, so its hide handlers run.
        if (isPopUpOpen) {
            HideCurrentPopUp();
        }

        currentMenu = id;

        // Entering resets the history, so this menu becomes the root.
        menuStack.Clear();
        menuStack.Push(currentMenu);

        menuDic[currentMenu].SetActive(true);
        // Only enter listeners run here; show listeners do not.
        onEnterMenu[id].Invoke();

        // Reports the menu name as the current screen to Firebase Analytics.
        Firebase.Analytics.FirebaseAnalytics.SetCurrentScreen(id.ToString(), null);
    }

    public void ExitCurrentMenu() {
        if (isPopUpOpen) {
            HideCurrentPopUp();
        }

        // Each lookup is guarded, so an id with nothing registered is skipped.
        if (onHideMenu.ContainsKey(currentMenu)) {
            onHideMenu[currentMenu].Invoke();
        }
        if (onExitMenu.ContainsKey(currentMenu)) {
            onExitMenu[currentMenu].Invoke();
        }

        if (menuDic.ContainsKey(currentMenu)) {
            menuDic[currentMenu].SetActive(false);
        }

        // The entries below go with it, and current menu falls back to the default value, which
        // ShowMenu treats as no menu.
        while (menuStack.canPop()) {
            menuStack.Pop();
        }
        currentMenu = default(M);
    }

    public void ShowCurrentMenu() {
        menuDic[currentMenu].SetActive(true);
    }

    public void ShowMenu(M id) {
        // Ignored when asked for the menu that is already current or when no menu is current, so
        // EnterMenu must come first.
        if (!currentMenu.Equals(id) && !currentMenu.Equals(default(M))) {
            Debug.Log("ShowMenu: " + id);
            // Closing a popup already pops its own entry. Otherwise the current menu's entry is
            // popped, unless it is the root, so the new menu replaces it.
            if (isPopUpOpen) {
                HideCurrentPopUp();
            }
            else if (menuStack.canPop()) {
                menuStack.Pop();
            }

            // Hide listeners run for the outgoing menu, but the global hide event is not raised
            // here.
            onHideMenu[currentMenu].Invoke();

            menuDic[currentMenu].SetActive(false);

            RegisterAndShow(id);
        }
    }

    public void ShowPopUp(M id) {
        if (isPopUpOpen) {
            HideCurrentPopUp();
        }
        // The flag is set before RegisterAndShow so the global show event reports a popup.
        isPopUpOpen = true;
        RegisterAndShow(id);
    }

    void RegisterOld(M id) {
        currentMenu = id;
        menuStack.Push(currentMenu);
    }

    /// <summary>
    /// Pushes and activates id, then runs its show listeners and the global show event with the
    /// popup flag.
    /// </summary>
    void RegisterAndShow(M id) {
        currentMenu = id;
        menuStack.Push(currentMenu);

        menuDic[currentMenu].SetActive(true);
        onShowMenu[currentMenu].Invoke();

        onShowMenuEvent.Invoke(id, isPopUpOpen);
    }

    void ShowCurMenuIfNotActiveOld() {
        if (currentMenu.CompareTo(default(M)) == 0) {
            return;
        }

        var menuObject = menuDic[currentMenu];
        if (!menuObject.activeSelf) {
            menuObject.SetActive(true);
            onShowMenu[currentMenu].Invoke();
        }
    }

    public void HideCurrentAndSetPrivious() {
        onHideMenu[currentMenu].Invoke();
        onHideMenuEvent.Invoke(currentMenu, isPopUpOpen);
        menuDic[currentMenu].SetActive(false);

        // Pop returns the entry beneath the top, which becomes current; that menu is not
        // reactivated here.
        currentMenu = menuStack.Pop();
    }

    /// <summary>
    /// The popup's stack entry goes with it, and the menu below becomes current again without
    /// re-running its show handlers.
    /// </summary>
    public void HideCurrentPopUp() {
        HideCurrentAndSetPrivious();
        isPopUpOpen = false;
    }

    public bool GoBack() {
        bool result = false;
        // A popup closes first; the menu beneath it stayed active, so nothing is shown again.
        if (isPopUpOpen) {
            HideCurrentPopUp();
            result = true;
        }
        else if (menuStack.canPop()) {
            HideCurrentAndSetPrivious();

            menuDic[currentMenu].SetActive(true);
            onShowMenu[currentMenu].Invoke();
            result = true;
        }
        return result;
    }




    public M CurrentMenu() {
        return currentMenu;
    }


    public void AddMenu(M id, GameObject menuObject) {
        // Dictionary.Add throws if the same id is registered twice.
        menuDic.Add(id, menuObject);
        onEnterMenu.Add(id, new UnityEvent());
        onExitMenu.Add(id, new UnityEvent());
        onShowMenu.Add(id, new UnityEvent());
        onHideMenu.Add(id, new UnityEvent());
    }

    public void AddOnShowEvent(M id, UnityAction onShow) {
        // The id must be registered with AddMenu first, or the dictionary lookup throws.
        onShowMenu[id].AddListener(onShow);
    }

    public void AddOnHideEvent(M id, UnityAction onHide) {
        onHideMenu[id].AddListener(onHide);
    }

    public void AddOnEnterEvent(M id, UnityAction onEnter) {
        onEnterMenu[id].AddListener(onEnter);
    }

    public void AddOnExitEvent(M id, UnityAction onExit) {
        onExitMenu[id].AddListener(onExit);
    }

    public void AddOnShowMenuEvent(UnityAction<M, bool> onShow) {
        onShowMenuEvent.AddListener(onShow);
    }

    public void AddOnHideMenuEvent(UnityAction<M, bool> onHide) {
        onHideMenuEvent.AddListener(onHide);
    }
}


/// <summary>
/// Array stack where current points at the top entry. Pop removes the top and returns the entry
/// beneath it, which becomes the new top. canPop is true only while more than the root entry
/// remains.
/// </summary>
public class MenuStack<Menu> {

    private Menu[] stack;
    private int length;
    private int current;

    public MenuStack(int stackLength) {
        length = stackLength;
        stack = new Menu[length];
        // -1 means empty; the first Push moves to 0 for the root.
        current = -1;
    }

    public void Push(Menu menu) {
        current++;
        stack[current] = menu;
    }

    public Menu Pop() {
        current--;
        // With entries A, B and C, Pop leaves A and B and returns B.
        return stack[current];
    }

    public void Clear() {
        current = -1;
    }

    public bool canPop() {
        return current > 0;
    }

    bool isFull() {
        return current >= length;
    }

}
