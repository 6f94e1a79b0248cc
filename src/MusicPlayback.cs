/*
 * Keeps one music object across scene loads; a later copy destroys itself in Awake, so musicIndex
 * and wasStarted persist.
 */
using UnityEngine;

public class MusicPlayback : MonoBehaviour
{
    public static MusicPlayback Instance;
    public int musicIndex;
    public bool wasStarted;
    
    void Awake()
    {
        if (Instance == null)
        {
            DontDestroyOnLoad(gameObject);
            Instance = this;
        }
        else
        {
            DestroyImmediate(gameObject);
        }
    }
}
