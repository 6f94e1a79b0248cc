using UnityEngine;

/// <summary>
/// A colour, decal or wheels reward: an item of CarCustomManager drawn from the rolled rarity. Like
/// a car, one already owned is a duplicate and pays (rarity + 1) * scrapCoeff crystals instead; a new one
/// becomes owned and marks its garage tab new.
/// </summary>
public abstract class ContainerCustomisationItem : IContainerItem
{
    protected int rarity;
    protected int index;

    GameObject pref;
    GameObject curObj;
    CustomisationType type;
    int scrapCost;

    public ContainerCustomisationItem(int rarity, GameObject pref, ContainerContent content, CustomisationType type, int scrapCoeff)
    {
        this.rarity = rarity;
        this.pref = pref;
        this.type = type;
        Content = content;
        scrapCost = (rarity + 1) * scrapCoeff;
        index = Random.Range(0, CarCustomManager.Instance.GetCount(type, rarity));
    }

    public ContainerContent Content { get; private set; }

    public int Amount
    {
        get { return scrapCost; }
    }

    public bool IsAlreadyOwn
    {
        get { return CarCustomManager.Instance.IsOwn(type, SaveIndex); }
    }

    int SaveIndex
    {
        get { return CarCustomManager.Instance.GetSaveIndex(type, rarity, index); }
    }

    public void ApplyItem()
    {
        if (IsAlreadyOwn)
        {
            CrystalManager.Instance.Add(scrapCost, true);
        }
        else
        {
            CarCustomManager.Instance.SetOwn(type, SaveIndex);
            CustomisationNewBadge.Instance.SetNew(type);
        }
    }

    public virtual GameObject Instantiate(Transform parent, Vector3 position)
    {
        curObj = GameObject.Instantiate(pref, position, Quaternion.identity, parent);
        if (IsAlreadyOwn)
        {
            curObj.GetComponent<CItemDublicate>().SetDuplicate(scrapCost);
        }
        return curObj;
    }

    public void RemoveInstObject()
    {
        if (curObj != null)
        {
            GameObject.Destroy(curObj);
        }
    }
}
