/*
 * Drives the garage screen's buy and select buttons for the focused car index. Focusing a car asks
 * GarageManager whether it is owned and swaps the two buttons. For an unowned car it also fills in
 * the price and tints the buy button by affordability, then calls GarageAccelMotion to move to
 * that car. The tint and the cached canAfford are refreshed on every crystal balance change from
 * Start until OnDestroy.
 */
using UnityEngine;
using UnityEngine.UI;
using Firebase.Analytics;

public class GarageUI : MonoBehaviour {

    public GameObject buyCurButton;
    public GameObject selectCurButton;
    public Text buyCurButtonText;

    public Color canNotBuyColor;
    private Color canBuyColor;

    private Image buyCurButtonImage;

    public int MaxCars { get; set; }
    private int currentIndex;

    
    void Start () {
        buyCurButtonImage = buyCurButton.GetComponent<Image>();
        // The button's starting color is kept as the affordable tint, so it can be restored after
        // canNotBuyColor has been applied.
        canBuyColor = buyCurButtonImage.color;

        CrystalManager.Instance.RegisterOnBalanceChange(OnBalanceChange);
        FocusOnCar(currentIndex);
    }

    private void OnDestroy()
    {
        CrystalManager.Instance.DeregisterOnBalanceChange(OnBalanceChange);
    }

    public void SelectCommonLine()
    {
        GarageAccelMotion.Instance.GoToFirstLine();
        FocusOnCar(0);
    }

    public void SelectSpecialLine()
    {
        GarageAccelMotion.Instance.GoToSecondLine();
        FocusOnCar(0);
    }

    public void SelectNextCar()
    {
        // MaxCars has to be set from outside; with its default of 0 this condition is never true,
        // so next-car presses do nothing.
        if (currentIndex < MaxCars - 1)
        {
            currentIndex++;
            FocusOnCar(currentIndex);
        }
    }

    public void SelectPrivCar()
    {
        if (currentIndex > 0)
        {
            currentIndex--;
            FocusOnCar(currentIndex);
        }
    }

    public void FocusOnCar(int index)
    {
        currentIndex = index;
        UpdateButton(GarageManager.Instance.HasCar(currentIndex));
        GarageAccelMotion.Instance.Move(index);
    }

    public void UpdateButton(bool hasCar)
    {
        buyCurButton.SetActive(!hasCar);
        selectCurButton.SetActive(hasCar);

        if (!hasCar) UpdateBuyCarButton();
    }

    private void UpdateBuyCarButton()
    {
        buyCurButtonText.text = GarageManager.Instance.GetCarPrice(currentIndex).ToString();
        // The argument is ignored; the call only refreshes the tint and canAfford for the car now
        // shown.
        OnBalanceChange(0);
    }

    bool canAfford;
    private void OnBalanceChange(int crystals)
    {
        canAfford = GarageManager.Instance.canAffordCrystalCar();
        buyCurButtonImage.color = !canAfford ? canNotBuyColor : canBuyColor;
    }

    public void OnBuyCarClick()
    {
        // canAfford is the value cached at the last refresh and is not rechecked at click time.
        if (canAfford)
            GarageManager.Instance.BuyCarForCrystals();
        else
            MenuManager.Instance.ShowNoCrystalsPopUp();
    }

    public void SetCurIndex(int index)
    {
        currentIndex = index;
    }

    public int GetCurIndex()
    {
        return currentIndex;
    }
}
