using UnityEngine;
using UnityEngine.UI;

public class LockContentUI : MonoBehaviour
{
    public LockedContent content;
    public Toggle toggle;
    public GameObject lockImage;

    private void OnEnable() {
        bool status = ContentLockManager.Instance.GetLockOpenStatus(content);
        SetLockStatus(status);
    }

    void SetLockStatus(bool isOpen) {
        if (toggle != null) {
            toggle.interactable = isOpen;
        }

        if (lockImage != null) {
            lockImage.SetActive(!isOpen);
        }
    }
}
