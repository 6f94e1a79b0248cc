/*
 * Runs the container-opening screen. Each opening picks a random pack, builds one prize item per
 * pack slot, and lays out their views from the carriage placement. Items stay in a shared array
 * until they are applied, either when the player opens another container or when the screen is
 * hidden. A reroll, paid with coins or free, destroys the current views and regenerates on the
 * next carriage without applying items or spending a container. Each opening allows one reroll,
 * and the buttons stay disabled until the train finishes moving.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class ContainerContentManager : MonoBehaviour {
    
    /// <summary>
    /// Static handle assigned in Awake.
    /// </summary>
    public static ContainerContentManager Instance;

    public ContainerPackArr containerArr;
    public ContainerGameObjects containerGameObjects;

    Transform basePosition;
    public TrainContainerDisplay trainContainerDisplay;

    public int rerollPrice;

    public GameObject expsosionPrefab;

    public GarageSelector garageSelector;


    public Button rerollButton;
    public Button rerollForAd;
    public Button openNextButton;


    public float posDelta;
    /// <summary>
    /// Built once in Awake from posDelta; item i sits at the base position plus i times this
    /// offset.
    /// </summary>
    private Vector3 posDiff;

    /// <summary>
    /// Items of the current container, filled by GenerateContents. The apply, cleanup and reroll
    /// loops read this array, so they assume a container has already been generated.
    /// </summary>
    IContainerItem[] items;

    /// <summary>
    /// True until a reroll happens; it is set back to true on each new opening that spends a
    /// container.
    /// </summary>
    bool canReroll;

    private void Awake() {
        Instance = this;
        canReroll = true;
        posDiff = new Vector3(posDelta, 0);
    }


    private void Start() {
        // Hiding the container screen applies the prizes, then removes their views.
        MenuManager.Instance.menuNavigator.AddOnHideEvent(GameMenu.BuyContainer, ExitContainer);
    }

    /// <summary>
    /// Entry point. It resets the reroll allowance, shows the screen and starts the train. Contents
    /// are generated right away, but the buttons wait for the arrival callback.
    /// </summary>
    public void OpenContainer() {
        canReroll = true;

        trainContainerDisplay.InitArea();
        MenuManager.Instance.GotoBuyContainerPanel();

        // UpdateButtons runs only once the train has arrived, which undoes the DisableButtons call
        // that comes later in this same call.
        trainContainerDisplay.Arrive(UpdateButtons);

        OpenContainerProcess();
    }

    void OpenContainerProcess() {

        // Read on every opening, before the items are placed relative to it.
        basePosition = trainContainerDisplay.GetPlacement();

        GenerateContents();
        PlaceContents();

        DisableButtons();

    }

    void DisableButtons() {
        rerollButton.interactable = false;
        rerollForAd.interactable = false;
        openNextButton.interactable = false;
    }

    void UpdateButtons() {
        // The coin reroll needs both enough coins and the unused allowance; the ad reroll needs an
        // available rewarded ad instead of coins.
        rerollButton.interactable = CoinsManager.Instance.CanAfford(rerollPrice) && canReroll;
        rerollForAd.interactable = AdManager.Instance.CanShowRewardedAd() && canReroll;

        // Opening another needs at least one container in stock.
        openNextButton.interactable = ContainerManager.Instance.CanAfford(1);
    }


    /// <summary>
    /// Passing apply as false is the reroll path. It skips granting prizes, resetting the allowance
    /// and spending a container, and only moves on and regenerates.
    /// </summary>
    public void OpenAnother(bool apply = true) {
        if (apply) {
            ApplyOwnership();


            canReroll = true;
            // When no container can be paid for, the prizes have still been applied above, and the
            // train does not move.
            if (!ContainerManager.Instance.CanAfford(1)) {
                return;
            }
            ContainerManager.Instance.Spend(1);
        }
        // UpdateButtons re-enables the buttons once the train has moved one carriage.
        trainContainerDisplay.Next(UpdateButtons);

        OpenContainerProcess();
    }

    public void RerollFree() {
        RerollProcess();
    }

    public void Reroll() {
        // Does nothing when the player cannot afford the reroll.
        if (!CoinsManager.Instance.CanAfford(rerollPrice)) {
            return;
        }

        CoinsManager.Instance.Spend(rerollPrice);

        RerollProcess();
    }

    void RerollProcess() {
        // Cleared first, so the buttons shown after the next arrival leave both reroll options
        // disabled.
        canReroll = false;

        Transform trainTransform = trainContainerDisplay.GetTrainTransform();

        for (int i = 0; i < items.Length; i++) {
            items[i].RemoveInstObject();
            if (expsosionPrefab != null) {
                // Explosion effects use the same offsets as PlaceContents but are parented to the
                // train, so they travel with it.
                GameObject.Instantiate(expsosionPrefab, basePosition.position + i * posDiff, Quaternion.identity, trainTransform);
            }
        }

        // Regenerates on the next carriage without applying the discarded items.
        OpenAnother(false);
    }

    public void OkButtonClick() {
        MenuManager.Instance.GoBack();
        MenuManager.Instance.GotoGarageMenu();
    }

    public void ExitContainer() {
        // Prizes are granted before their views are destroyed.
        ApplyOwnership();

        CleanUp();
    }

    public void ApplyOwnership() {
        for (int i = 0; i < items.Length; i++) {
            // A newly won car moves the garage selection to it. IsAlreadyOwn is checked before
            // ApplyItem sets ownership, because afterwards it would read true.
            if (items[i].Content == ContainerContent.Car && !items[i].IsAlreadyOwn) {
                var rarityIndex = (items[i] as CItemCar).RarityIndex;
                // Item1 is the rarity and Item2 the index within that rarity, as CItemCar returns
                // them.
                garageSelector.GotoRarityIndex(rarityIndex.Item1, rarityIndex.Item2);
            }
            items[i].ApplyItem();
        }
    }

    void CleanUp() {
        for (int i = 0; i < items.Length; i++) {
            items[i].RemoveInstObject();
        }
    }

    void PlaceContents() {
        for (int i = 0; i < items.Length; i++) {
            // With posDelta 2, the first three items sit at X offsets 0, 2 and 4 from the base.
            items[i].Instantiate(basePosition, basePosition.position + i * posDiff);

        }

    }

    void GenerateContents() {
        // Picks one pack uniformly; the upper bound is exclusive.
        ContainerPack contPack = containerArr.arr[UnityEngine.Random.Range(0, containerArr.arr.Length)];
        RarityProbability rarityGen = contPack.rarity;
        items = new IContainerItem[contPack.pack.Length];

        // Shuffle always returns exactly three indices, so packs are expected to hold three
        // entries.
        int[] shuffledIndex = Shuffle();

        for (int i = 0; i < contPack.pack.Length; i++) {

            ContainerContent content = contPack.pack[shuffledIndex[i]];

            items[i] = GenerateItem(content, rarityGen);
        }

        CheckInternalDublicates();
    }

    /// <summary>
    /// Partial Fisher–Yates shuffle of 0, 1, 2: each position i swaps with a random position from i
    /// to the end. For example, swap picks 2 then 2 turn [0,1,2] into [2,1,0] and then [2,0,1].
    /// </summary>
    int[] Shuffle() {
        int[] indices = new int[] { 0, 1, 2 };
        int length = indices.Length;
        for (int i = 0, j = length - 1; i < j; i++) {
            var swapIndex = UnityEngine.Random.Range(i, length);
            var temp = indices[i];
            indices[i] = indices[swapIndex];
            indices[swapIndex] = temp;
        }
        return indices;
    }

    void CheckInternalDublicates() {

    }

    IContainerItem GenerateItem(ContainerContent content, RarityProbability rarityDef) {
        // Rarity is rolled per content type from the pack's probability table.
        int rarity = rarityDef.GetRarity(content);
        switch (content) {
            case ContainerContent.Car:
                return new CItemCar(rarity, containerGameObjects.car);
            case ContainerContent.Wheels:
                return new CItemWheel(rarity, containerGameObjects.wheel);
            case ContainerContent.Color:
                return new CItemColor(rarity, containerGameObjects.color);
            case ContainerContent.Decal:
                return new CItemDecal(rarity, containerGameObjects.decal);
            case ContainerContent.Coins:
                // Currency amounts come from per-rarity bounds in the same table.
                return new CItemCurrency(ContainerContent.Coins, rarityDef.coinsAmount[rarity], CoinsManager.Instance, containerGameObjects.coin);
            case ContainerContent.Crystals:
                return new CItemCurrency(ContainerContent.Crystals, rarityDef.crystalsAmount[rarity], CrystalManager.Instance, containerGameObjects.crystal);
            case ContainerContent.SkillPoint:
                return new CItemCurrency(ContainerContent.SkillPoint, rarityDef.skillsAmount[rarity], SkillManager.Instance, containerGameObjects.skill);
            // Content types without a case produce no item.
            default:
                return null;
        }
    }

}
