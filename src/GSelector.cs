using System;
using UnityEngine;

/// <summary>
/// A plain class, not a MonoBehaviour. line picks the row and index the position in it.
/// </summary>
public class GSelector
{
    public GameObject leftButton;

    // Индекс в текущей линии
    private int index;
    // Текущая линия
    private int line;

    private GCarData carData;
    
    // Уведомитель о смене текущей машины
    public Action<string> OnSelectionChange;

    public void Left() { }

    public void Right() { }

    public void ChangeLine() { }

    public void Focus(int index, int lane) { }

    // Получить id текущей машины
    public string CurId()
    {
        return IndexToId();
    }

    // Узнать id машины по линии и индексу на основании carData
    private string IndexToId()
    {
        return carData.IndexToId(line, index);
    }
}
