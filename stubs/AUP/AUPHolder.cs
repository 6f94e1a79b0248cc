// Stand-in for AUP.AUPHolder (AUP Android plugin): the persistent object the plugin's singletons hang under.
using UnityEngine;

namespace AUP
{
    public class AUPHolder : MonoBehaviour
    {
        static AUPHolder instance;

        // Creates the holder's GameObject once; it survives scene loads.
        public static AUPHolder GetInstance()
        {
            if (instance == null)
            {
                var go = new GameObject("AUPHolder");
                instance = go.AddComponent<AUPHolder>();
                DontDestroyOnLoad(go);
            }
            return instance;
        }
    }
}
