/*
 * Picks one of four container buttons: open, buy, progress, or none left. Any container or coin
 * balance change triggers a new pick while the component is enabled.
 */
using UnityEngine;
using UnityEngine.UI;

public class ContainerConditionalButton : ConditionalButtons
{
    public GameObject openCont;
    public GameObject buyCont;
    public GameObject buyContProgress;
    public GameObject buyContNoLeft;

    public Text buyContProgressText;

    private void Awake()
    {
        SetButtons(openCont, buyCont, buyContProgress, buyContNoLeft);
        SetConditions(canOpenCont, canBuyCont, carsLeft, isNoLeft);
    }

    private bool canOpenCont()
    {
        // Opening needs at least one container; the call to carsLeft also refreshes the progress
        // text as a side effect.
        return ContainerManager.Instance.CanAfford(1) && carsLeft();
    }
    
    private bool canBuyCont()
    {
        return ContainerManager.Instance.CanBuyContainer() && carsLeft();
    }

    private bool carsLeft()
    {
        var res = true;
        if (res)
        {
            // Writes how many coins are still missing for the container price, then reports true.
            // Example: price 300 with 120 coins gives "180".
            buyContProgressText.text = (ContainerManager.Instance.price - CoinsManager.Instance.GetCoinsCount()).ToString();
        }
        return res;
    }

    private bool isNoLeft()
    {
        return true;
    }
    
    private void onContBalanceChange(int coins)
    {
        UpdateButtons();
    }

    protected override void OnEnable()
    {
        // Both balances feed the same handler, which ignores the amount passed and just refreshes
        // the choice.
        ContainerManager.Instance.RegisterOnBalanceChange(onContBalanceChange);
        CoinsManager.Instance.RegisterOnBalanceChange(onContBalanceChange);
        base.OnEnable();
    }

    private void OnDisable()
    {
        ContainerManager.Instance.DeregisterOnBalanceChange(onContBalanceChange);
        CoinsManager.Instance.DeregisterOnBalanceChange(onContBalanceChange);
    }

    
}
