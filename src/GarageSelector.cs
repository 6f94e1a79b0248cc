/*
 * Drives the garage car browser. One flat index covers all cars, grouped in order of rarity. Every
 * assignment through the index property runs the customisation check, moves the camera and
 * refreshes the skill, parameter and customiser UI. Navigation wraps around the full car count,
 * and a rarity plus an in-rarity index becomes a flat index by summing the counts of lower
 * rarities. Init must run before navigation: it sets the counts and restores the saved car,
 * falling back to the first car when the saved one is not owned. SelectCurrent saves the choice
 * and restarts the scene.
 */
using UnityEngine;

public class GarageSelector : MonoBehaviour
{
    public CarSkillUI carSkillHealthUI;
    public CarSkillUI carSkillRocketUI;
    public CarSkillUI carSkillNitroUI;
    
    public CarParamUI carParamCruiseSpeedUI;
    public CarParamUI carParamAccelerationUI;
    public CarParamUI carParamMassUI;

    public CarCustomiser[] carCustomisers;

    public GameObject customisatonMenuLock;

    GarageSelectorButton selectorButton;
    GarageCarData carData;

    int maxCars;
    int maxCommonCars;

    /// <summary>
    /// Backing field; assign through index so the side effects run.
    /// </summary>
    int _index;

    int rarity;

    int index
    {
        get => _index;
        set
        {
            Debug.Log($"Set index: {value}");
            // The check runs on the car selected before the change, because _index still holds the
            // old value here.
            CheckCustomisationOwn(GetSelectedCar());

            _index = value;
            // The camera move reports whether the target lies on the achievement lane;
            // OnAchiveLaneChange handles that report.
            FocusCamera(_index);
            UpdateButtons();
        }
    }

    void Awake()
    {
        // Both components are expected on the same GameObject.
        carData = GetComponent<GarageCarData>();
        selectorButton = GetComponent<GarageSelectorButton>();
    }

    public void Init(int maxCommonCars, int maxCars)
    {
        this.maxCars = maxCars;
        this.maxCommonCars = maxCommonCars;
        Debug.Log("GarageSelector IndexInit");

        // The saved index defaults to 0 when nothing is stored, and assigning it already triggers
        // the camera and UI updates.
        index = Storage.Get(KeysInt.CarIndex, 0);
        // A saved car that is not owned falls back to index 0.
        if (!GetSelectedCar().isOwned)
        {
            index = 0;
        }
        // Refreshes the UI each time the garage menu is shown.
        MenuManager.Instance.menuNavigator.AddOnShowEvent(GameMenu.Garage, UpdateButtons);
    }


    public void SelectNextCar()
    {
        // Wraps forward: with 10 cars, index 9 goes to 0.
        index = (index+1)%maxCars;
    }

    public void SelectPrivCar()
    {
        // Wraps backward: index 0 goes to maxCars - 1.
        int newIndex = index - 1;
        if(newIndex < 0)
        {
            newIndex = maxCars - 1;
        }
        index = newIndex;
    }
    // function arrived to get first rarity index
    int GetRarityIndex(int rarity)
    {
        // Sums the counts of all lower rarities: with counts 5, 3 and 2, rarity 2 starts at 5 + 3
        // = 8.
        int index = 0;
        for (int i = 0; i < rarity; i++)
        {
            index += GarageCarData.Instance.GetRarityCount(i);
        }

        return index;
    }

    public void GotoRarityIndex(int rarity, int index)
    {
        // For example, rarity 1 and index 2, with 5 cars of rarity 0, give flat index 7.
        GotoIndex(GetRarityIndex(rarity) + index);
    }

    public void GotoCarType(int rariry)
    {
        // Rarities 1 to 3 jump to their first car, while 0 and 4 use the common and special
        // shortcuts. Any other value does nothing.
        switch (rariry)
        {
            case 0:
                GotoCommonCars();
                break;
            case 1:
                GotoIndex(GetRarityIndex(1));
                break;
            case 2:
                GotoIndex(GetRarityIndex(2));
                break;
            case 3:
                GotoIndex(GetRarityIndex(3));
                break;
            case 4:
                GotoSpecialCars();
                break;
        };
    }

    // changing screen index to screen first car
    public void GotoCommonCars()
    {
        index = 0;
    }

    // changing screen index to screen first car
    public void GotoSpecialCars()
    {
        // Special cars start right after the common block, at maxCommonCars.
        index = maxCommonCars;
    }

    public void GotoIndex(int carIndex)
    {
        index = carIndex;
    }

    public PlayerCarInfo GetSelectedCar()
    {
        return carData.GetCarInfo(index);
    }

    public void UpdateButtons()
    {
        var carInfo = GetSelectedCar();
        selectorButton.UpdateButtons(carInfo);
        carSkillHealthUI.UpdateSkill(carInfo, CarSkillType.Health);
        carSkillRocketUI.UpdateSkill(carInfo, CarSkillType.Rocket);
        carSkillNitroUI.UpdateSkill(carInfo, CarSkillType.Nitro);
        carParamCruiseSpeedUI.UpdateParam(carInfo, CarParamType.CruiseSpeed);
        carParamAccelerationUI.UpdateParam(carInfo, CarParamType.Accelecation);
        carParamMassUI.UpdateParam(carInfo, CarParamType.Mass);

        // Each customiser reloads for the newly selected car.
        for (int i = 0; i < carCustomisers.Length; i++)
        {
            carCustomisers[i].LoadCusomisations(carInfo);
        }
    }

    public void CheckCurrentCustomisation()
    {
        CheckCustomisationOwn(GetSelectedCar());
    }

    void CheckCustomisationOwn(PlayerCarInfo carInfo)
    {
        // Skips the check when no car info is found at the current index.
        if (carInfo == null)
            return;
        
        carInfo.CheckCustomisation();
    }

    void FocusCamera(int index)
    {
        // Passes maxCommonCars along with the target index; the callback reports the lane that was
        // reached.
        GarageAccelMotion.Instance.Move(index, maxCommonCars, OnAchiveLaneChange);
    }

    /// <summary>
    /// Handling achiv customisation lock
    /// </summary>
    void OnAchiveLaneChange(bool isAchiveLane)
    {
        Debug.Log("Lane chage isAchiveLane:" + isAchiveLane);
        // The customisation menu is locked while the achievement lane is shown.
        customisatonMenuLock.SetActive(isAchiveLane);
        // No menu switch happens on the start screen or when no menu is current.
        if (MenuManager.Instance.CurrentMenu == GameMenu.Start || MenuManager.Instance.CurrentMenu == GameMenu.None)
            return;
        // Reaching the achievement lane from any other menu forces the garage upgrade menu.
        if ((isAchiveLane && (MenuManager.Instance.CurrentMenu != GameMenu.GarageUpgrade)))
        {
            MenuManager.Instance.GotoGarageUpgrade();
        }
    }

    public void SelectCurrent()
    {
        // Saved before the restart so that Init restores this car.
        Storage.Set(KeysInt.CarIndex, index);
        GameManager.Instance.RestartScene(false, true);
    }
}
