/*
 * Waits one second of scaled time, then loads the scene at build index 1.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

public class LoadNextScene : MonoBehaviour
{
    IEnumerator Start()
    {
        yield return new WaitForSeconds(1);
        SceneManager.LoadScene(1);
    }
}
