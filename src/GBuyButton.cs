/*
 * Keeps the GCarInfo of the selected car, looked up through GCarData whenever the selector reports
 * a new id. A click goes to BuyCurrent or ShowCanNotBuyPopUp depending on canAffordCurrent, and
 * UpdateButton picks the select, buy or info state from the stored info.
 */
using System.Runtime.CompilerServices;
using UnityEngine;

// Кнопка для управления покупкой машин
public class GBuyButton
{
    private GSelector selector;
    private GCarInfo carInfo;
    private GCarData carData;

    GBuyButton()
    {
        selector.OnSelectionChange += OnSelectionChange;
    }

    private void OnSelectionChange(string id)
    {
        carInfo = carData.CarInfoById(id);
    }

    public void BuyCurrent()
    {
        string id = carInfo.id;
    }

    public bool canAffordCurrent()
    {
        return true;
    }

    public void ShowCanNotBuyPopUp()
    {
        
    }

    public void OnCurrentClick()
    {
        if (canAffordCurrent())
            BuyCurrent();
        else
            ShowCanNotBuyPopUp();
    }

    public void UpdateButton()
    {
        // Ownership is checked first, so an owned special car still gets the select state; only
        // unowned common cars get the buy state.
        if (ownCar()) SetSelectButton();
        else if (carInfo.isCommon) SetBuyButton();
        else SetInfoButton();
    }

    private bool ownCar()
    {
        return carInfo.isOwned;
    }

    private void SetSelectButton() { }

    private void SetBuyButton() { }

    private void SetInfoButton() { }
}
