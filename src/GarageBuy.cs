/*
 * Buys the car selected in a sibling GarageSelector. When PlayerCarInfo reports it affordable, the
 * sibling GarageCarData makes the purchase and the selector's buttons are refreshed; otherwise the
 * no-crystals popup is shown.
 */
using UnityEngine;

public class GarageBuy : MonoBehaviour {

	GarageSelector garageSelector;
	GarageCarData carData;

	void Awake()
	{
		garageSelector = GetComponent<GarageSelector>();
		carData = GetComponent<GarageCarData>();
	}


	public void BuySelected()
	{
		BuyCar(garageSelector.GetSelectedCar());
	}

	void BuyCar(PlayerCarInfo carInfo)
	{
        if (carInfo.canAfford())
		    BuyCarForCrystals(carInfo);
        else
            MenuManager.Instance.ShowNoCrystalsPopUp();
	}
                

    void BuyCarForCrystals(PlayerCarInfo carInfo)
	{
		carData.BuyCarForCrystals(carInfo);
		garageSelector.UpdateButtons();
	}
}
