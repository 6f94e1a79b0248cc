/*
 * Each time the object is enabled, asks ContentLockManager whether its content is open. When it is
 * open, the toggle becomes interactable and the lock image is hidden; when it is not, the reverse
 * happens. Either reference may be left empty.
 */
using UnityEngine;
using UnityEngine.UI;

public class LockContentUI : MonoBehaviour
{
    public LockedContent content;
    public Toggle toggle;
    public GameObject lockImage;

    private void OnEnable() {
        SetLockStatus(ContentLockManager.Instance.GetLockOpenStatus(content));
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
