/*
 * Shows the current container count in a text. When disableAtZero is set, the holder is hidden at
 * a count of zero.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class ContainerCountDisplay : MonoBehaviour
{
    public GameObject containerCountHolder;
    public Text skillsCount;
    public bool disableAtZero;

    private void OnContainerCountChange(int count)
    {
        if (disableAtZero) {
            containerCountHolder.SetActive(count != 0);
        }

        // The text is updated even while the holder is hidden, so it is correct when a count above
        // zero shows the holder again.
        skillsCount.text = count.ToString();
    }

    private void OnEnable() {
        ContainerManager.Instance.RegisterOnBalanceChange(OnContainerCountChange);
    }

    private void OnDisable() {
        ContainerManager.Instance.DeregisterOnBalanceChange(OnContainerCountChange);
    }
}
