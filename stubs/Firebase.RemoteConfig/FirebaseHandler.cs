// Stand-in for Firebase.Platform.FirebaseHandler (Firebase SDK): the hidden object whose Update completes the SDK's tasks on a later frame; the frame loop then runs the continuations the game put on them.
using System.Collections.Generic;
using System.Threading.Tasks;
using UnityEngine;

namespace Firebase.RemoteConfig
{
    internal class FirebaseHandler : MonoBehaviour
    {
        static FirebaseHandler instance;
        // Kept apart from the object, so a task still due when the object goes completes with the next one.
        static readonly List<(int frame, TaskCompletionSource<bool> task)> due = new List<(int, TaskCompletionSource<bool>)>();

        // A task that completes in the Update of a frame after this one.
        internal static Task CompleteLater()
        {
            var tcs = new TaskCompletionSource<bool>();
            due.Add((Time.frameCount, tcs));
            if (instance == null)
            {
                var go = new GameObject("FirebaseHandler");
                DontDestroyOnLoad(go);
                instance = go.AddComponent<FirebaseHandler>();
            }
            return tcs.Task;
        }

        void Update()
        {
            foreach (var item in due.ToArray())
            {
                if (item.frame == Time.frameCount) continue;
                due.Remove(item);
                item.task.SetResult(true);
            }
        }
    }
}
