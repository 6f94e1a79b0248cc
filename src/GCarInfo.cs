using UnityEngine;

// Данные о машине, с которыми работают игровые объекты меню
public class GCarInfo
{
    public bool isCommon;
    public string id;
    public bool isOwned;
}
