// Stand-in for UnityEngine.Purchasing.Extension.UnityUtil (Unity IAP): the hidden "IAPUtil" object whose Update hands the store's answers to the game on a later frame.
using System;
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
    internal class UnityUtil : MonoBehaviour
    {
        static UnityUtil instance;
        // Kept apart from the object, so an answer still due when the object goes comes with the next one.
        static readonly List<(int frame, Action action)> due = new List<(int, Action)>();

        // Runs the action in the Update of a frame after this one.
        internal static void RunLater(Action action)
        {
            due.Add((Time.frameCount, action));
            if (instance == null)
            {
                var go = new GameObject("IAPUtil");
                DontDestroyOnLoad(go);
                instance = go.AddComponent<UnityUtil>();
            }
        }

        void Update()
        {
            foreach (var item in due.ToArray())
            {
                if (item.frame == Time.frameCount) continue;
                due.Remove(item);
                item.action();
            }
        }
    }
}
