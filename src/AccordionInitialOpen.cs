/*
 * On wake, opens the accordion's first item for returning players and the second item on the first
 * game.
 */
using UnityEngine;

public class AccordionInitialOpen : MonoBehaviour
{
    void Awake()
    {
        UIWidgets.Accordion acc = GetComponent<UIWidgets.Accordion>();
        acc.DataSource[0].Open = !GameManager.isFirstGame;
        acc.DataSource[1].Open = GameManager.isFirstGame;
        Debug.Log("Is first game" + GameManager.isFirstGame);
    }
}
