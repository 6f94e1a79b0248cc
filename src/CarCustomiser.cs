using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One garage customisation tab (colour, decal or wheels): a button for the car's own look and one
/// for each item of CarCustomManager. Pressing one shows it on the selected car and, if owned,
/// keeps it. itemPref has an Image and the children "Lock" (not owned), "New" (got since the last
/// ClearNew) and "Selected" (the kept choice).
/// </summary>
public class CarCustomiser : MonoBehaviour
{
    public CustomisationType type;
    public Transform content;
    public Button itemPref;

    PlayerCarInfo carInfo;

    // Save index of each button; -1 is the car's own look.
    List<int> saveIndexes;
    List<Button> items;

    public void LoadCusomisations(PlayerCarInfo carInfo)
    {
        this.carInfo = carInfo;
        if (items == null)
        {
            CreateItems();
        }
        UpdateItems();
    }

    void CreateItems()
    {
        saveIndexes = new List<int>();
        items = new List<Button>();
        AddItem(-1);
        var manager = CarCustomManager.Instance;
        for (int rarity = 0; rarity < manager.GetRarityCount(type); rarity++)
        {
            for (int i = 0; i < manager.GetCount(type, rarity); i++)
            {
                AddItem(manager.GetSaveIndex(type, rarity, i));
                if (type == CustomisationType.Color)
                {
                    items[items.Count - 1].GetComponent<Image>().color = manager.GetCustomColor(rarity, i);
                }
            }
        }
    }

    void AddItem(int saveIndex)
    {
        var item = Instantiate(itemPref, content);
        item.onClick.AddListener(() => Select(saveIndex));
        saveIndexes.Add(saveIndex);
        items.Add(item);
    }

    void Select(int saveIndex)
    {
        carInfo.SetCustomIndex(type, saveIndex);
        UpdateItems();
    }

    void UpdateItems()
    {
        var manager = CarCustomManager.Instance;
        int selected = carInfo.GetCustomIndex(type);
        if (type == CustomisationType.Color)
        {
            items[0].GetComponent<Image>().color = carInfo.defaultColor;
        }
        for (int i = 0; i < items.Count; i++)
        {
            int saveIndex = saveIndexes[i];
            var item = items[i].transform;
            item.Find("Lock").gameObject.SetActive(!manager.IsOwn(type, saveIndex));
            item.Find("New").gameObject.SetActive(saveIndex >= 0 && manager.IsNew(type, saveIndex));
            item.Find("Selected").gameObject.SetActive(saveIndex == selected);
        }
    }
}
