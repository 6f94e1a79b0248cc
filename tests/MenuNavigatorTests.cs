/*
 * Tests MenuNavigator on bare panel objects, one per menu, all hidden at first. EnterMenu sets the
 * base menu and clears the history. ShowMenu replaces whatever lies above the base, and ShowPopUp
 * opens over the current menu. GoBack returns one step and reports false when nothing is left. A
 * listener records each shown menu, marking pop-ups.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class MenuNavigatorTests
{
    readonly MenuNavigator<GameMenu> nav = new MenuNavigator<GameMenu>();
    readonly Dictionary<GameMenu, GameObject> panels = new Dictionary<GameMenu, GameObject>();
    readonly List<string> shown = new List<string>();

    public MenuNavigatorTests()
    {
        EngineHost.Reset();
        foreach (var menu in new[] { GameMenu.Start, GameMenu.Garage, GameMenu.Shop, GameMenu.PausePopUp })
        {
            panels[menu] = new GameObject(menu.ToString());
            panels[menu].SetActive(false);
            nav.AddMenu(menu, panels[menu]);
        }
        nav.AddOnShowMenuEvent((menu, popUp) => shown.Add(menu + (popUp ? " pop-up" : "")));
    }

    [Fact]
    public void ShownMenusReplaceEachOtherAboveTheEnteredOne()
    {
        nav.EnterMenu(GameMenu.Start);
        nav.ShowMenu(GameMenu.Garage);
        nav.ShowMenu(GameMenu.Shop);
        // Shop replaced Garage, so Garage is hidden and a single GoBack reaches Start.
        Assert.False(panels[GameMenu.Garage].activeSelf);

        Assert.True(nav.GoBack());
        Assert.Equal(GameMenu.Start, nav.CurrentMenu());
        Assert.True(panels[GameMenu.Start].activeSelf);
        Assert.False(panels[GameMenu.Shop].activeSelf);
        Assert.False(nav.GoBack());
        // EnterMenu raises no show event, so only the two ShowMenu calls are recorded.
        Assert.Equal(new[] { "Garage", "Shop" }, shown);
    }

    [Fact]
    public void PopUpClosesAloneAndEnteringClearsHistory()
    {
        nav.EnterMenu(GameMenu.Start);
        nav.ShowMenu(GameMenu.Garage);
        nav.ShowPopUp(GameMenu.PausePopUp);
        // A pop-up leaves the menu beneath it active.
        Assert.True(panels[GameMenu.Garage].activeSelf);

        Assert.True(nav.GoBack());
        Assert.False(panels[GameMenu.PausePopUp].activeSelf);
        Assert.Equal(GameMenu.Garage, nav.CurrentMenu());

        nav.EnterMenu(GameMenu.Shop);
        // EnterMenu cleared the history, so there is nothing to go back to.
        Assert.False(nav.GoBack());
        Assert.Contains("PausePopUp pop-up", shown);

        // Leaving menus for the run leaves none current, whatever lay below.
        nav.ShowMenu(GameMenu.Garage);
        nav.ExitCurrentMenu();
        Assert.False(panels[GameMenu.Garage].activeSelf);
        Assert.Equal(GameMenu.None, nav.CurrentMenu());
        Assert.False(nav.GoBack());
    }
}
