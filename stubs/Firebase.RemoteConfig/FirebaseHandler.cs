// Stand-in for Firebase.Platform.FirebaseHandler (Firebase SDK): the hidden object whose Update completes the SDK's tasks on a later frame, running the continuations the game put on them there and then.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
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
                OnThisThread(item.task.Task);
                item.task.SetResult(true);
            }
        }

        // ContinueWith hands its continuation to the thread pool, alongside the frame loop; the SDK
        // stand-in has it run inline instead, on the frame that completes the task.
        static void OnThisThread(Task task)
        {
            const BindingFlags field = BindingFlags.Instance | BindingFlags.NonPublic;
            object continuations = typeof(Task).GetField("m_continuationObject", field)?.GetValue(task);
            IEnumerable all = continuations as IEnumerable ?? new[] { continuations };
            foreach (object c in all)
                c?.GetType().GetField("m_taskScheduler", field)?.SetValue(c, Inline.Scheduler);
        }

        sealed class Inline : TaskScheduler
        {
            internal static readonly Inline Scheduler = new Inline();
            protected override void QueueTask(Task task) => TryExecuteTask(task);
            protected override bool TryExecuteTaskInline(Task task, bool taskWasPreviouslyQueued) => TryExecuteTask(task);
            protected override IEnumerable<Task> GetScheduledTasks() => Array.Empty<Task>();
        }
    }
}
