/*
 * Shows exactly one of three controls for the car in view: select when owned, a priced buy button
 * for an unowned common car, or achievement progress for an unowned special car. Everything is
 * hidden first, so no control left over from the previous car stays visible.
 */
using UnityEngine;
using UnityEngine.UI;

public class GarageSelectorButton : MonoBehaviour
{
    public SetPrice buyButtonPrice;

    public GameObject selectButton;
    public GameObject achivProgress;

    Text achivProgressText;

    void Awake()
    {
        // achivProgress must carry a Text component; it is fetched once here.
        achivProgressText = achivProgress.GetComponent<Text>();
    }

    public void UpdateButtons(PlayerCarInfo carInfo)
    {
        HideAllButtons();

        if (carInfo.isOwned)
            ShowSelectButton();
        else
        if (carInfo.isCommon)
            ShowBuyButton(carInfo);
        else 
            ShowAchivProgress(carInfo);
    }

    void HideAllButtons()
    {
        buyButtonPrice.gameObject.SetActive(false);
        achivProgress.SetActive(false);
        selectButton.SetActive(false);
    }

    void ShowSelectButton()
    {
        selectButton.SetActive(true);
    }

    void ShowAchivProgress(PlayerCarInfo carInfo) {
        // Without an assigned achievement, the progress label is shown empty.
        string text = string.Empty;
        if (carInfo.hasAchv)
        {
            text = AchvManager.Instance.GetProgress(carInfo.achvType);
        }
        achivProgressText.text = text;
        achivProgress.SetActive(true);
    }

    void ShowBuyButton(PlayerCarInfo carInfo)
    {
        buyButtonPrice.gameObject.SetActive(true);
        buyButtonPrice.Set(carInfo.price.GetPrice());
        Debug.LogFormat("Selected car id:{0}, price:{1} ", carInfo.id, carInfo.price);
    }
}
