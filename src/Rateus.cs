/*
 * Decides when to show a rate prompt from a persisted game counter and records each showing.
 * needToshow checks the stored flags and spacing and also sets isTesterBool, which ShowRateus
 * reads afterwards, so it must run first. Testers without a reward get a separate popup and a
 * one-time reward. RateUsClick opens the store page and stores Rated, which blocks all later
 * prompts.
 */
using UnityEngine;
using KeysBool = SettingsPrefs.KeysBool;
using KeysInt = SettingsPrefs.KeysInt;

public class Rateus : MonoBehaviour {

    private bool isTesterBool;

    /// <summary>
    /// Minimum number of games between two prompts.
    /// </summary>
    private int rateusInterval = 11;
    private int containerCount = 10;

    public void ShowRateus() {
        Debug.Log("RateUs");
        if (needToshow()) {
            Debug.Log("RateUs -- needToShow");

            // isTesterBool is only current here because needToshow has just set it.
            if (isTesterBool &&  !Storage.Get(KeysBool.GotReward, false)) {
                Debug.Log("RateUs -- isTester");
                MenuManager.Instance.ShowRateUsTestersPopUp();
                GiveReward();

            }
            else {
                MenuManager.Instance.ShowRateUsPopUp();
            }

            SetShown();
        }
    }

    public void RateUsClick() {
        string url = "https://play.google.com/store/apps/details?id=com.kiarygames.braketodie" +
                     "&referrer=utm_source%3Dbraketodie%26utm_medium%3Drateus";
        Application.OpenURL(url);
        Storage.Set(KeysBool.Rated, true);
        MenuManager.Instance.GoBack();
   }

    void GiveReward() {
        // This guard keeps the container grant from repeating on a second call.
        if (Storage.Get(KeysBool.GotReward, false)) {
            return;
        }

        //container
        ContainerManager.Instance.Add(containerCount, false);
        Storage.Set(KeysBool.GotReward, true);
        //zegato
        string zegato = "braketodie.zegato_money";

        PlayerCarInfo zegatoInfo = GarageCarData.Instance.GetCarInfo(zegato);
        // If the car is already owned, the containers are still given and only the car
        // registration is skipped.
        if (zegatoInfo.isOwned) {
	        return;
        }

        GarageCarData.Instance.RegisterCarPurchase(zegatoInfo);
    }

    void SetShown() {
        int index = Storage.Get(KeysInt.GameIndex, 0);
        Storage.Set(KeysInt.LastRateUsIndex, index);
        int times = Storage.Get(KeysInt.ShowedRateUsTimes, 0);
        Storage.Set(KeysInt.ShowedRateUsTimes, times + 1);
    }

    bool needToshow() {
        if (Storage.Get(KeysBool.Rated, false)) {
            Debug.Log("Rateus -- already rated");
            return false;
        }

        // Counts 0, 1 and 2 pass, so the prompt can appear at most three times.
        if (Storage.Get(KeysInt.ShowedRateUsTimes, 0) > 2) {
            Debug.Log("Rateus -- showed two times");
            return false;
        }

        isTesterBool = isTester();
        int gameIndex = Storage.Get(KeysInt.GameIndex, 0);
        int lastShown = LastShown(gameIndex);
        Debug.LogFormat("Rateus -- lastShown:{0}; index:{1}; isTester: {2} ", lastShown, gameIndex, isTesterBool);
        // Example: last shown at game 20, so the next prompt comes at game 31 or later.
        if (lastShown + rateusInterval <= gameIndex) {
            return true;
        }

        return false;
    }

    int LastShown(int ind) {
	    int lastRs = Storage.Get(KeysInt.LastRateUsIndex, -1);
        // -1 means no prompt recorded yet. A non-tester starts waiting from the current game
        // (index 5 stores 5, first prompt at 16); a tester stores ind - 10 (index 5 stores -5), so
        // the prompt comes at game 6.
        if (lastRs == -1) {
            lastRs = (isTesterBool == false ? ind : (ind - rateusInterval + 1));
            Storage.Set(KeysInt.LastRateUsIndex, lastRs);
        }
        return lastRs;
    }

    bool isTester() {
	    return FirstOpenTime.IsBetaTester();
    }
}
