/*
 * On the third and each later click of the attached button, sets the stored test flag and restarts
 * the scene.
 */
using UnityEngine;
using UnityEngine.UI;

public class RunTest : MonoBehaviour {

    int clicks = 0;

	void Start ()
    {
        GetComponent<Button>().onClick.AddListener(RunTestClick);
	}

    void RunTestClick()
    {
        if (++clicks < 3) return;
        

        Storage.Set(KeysBool.EnableTest, true);
        GameManager.Instance.RestartScene(false, true);
    }
}
