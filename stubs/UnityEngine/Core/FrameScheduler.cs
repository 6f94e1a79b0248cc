// Part of the Unity player loop stand-in (Unity engine): a frame runs as a task on this
// scheduler, so a continuation the game adds to a task during a frame (ContinueWith without a
// scheduler) runs on the frame loop, once the frame's Update is over, instead of on a pool thread.
using System.Collections.Generic;
using System.Threading.Tasks;

namespace UnityEngine
{
    internal sealed class FrameScheduler : TaskScheduler
    {
        internal static readonly FrameScheduler Instance = new FrameScheduler();
        readonly List<Task> queued = new List<Task>();

        protected override void QueueTask(Task task) { lock (queued) queued.Add(task); }

        // The frame itself runs inline; continuations wait for RunQueued.
        protected override bool TryExecuteTaskInline(Task task, bool taskWasPreviouslyQueued) =>
            !taskWasPreviouslyQueued && TryExecuteTask(task);

        protected override IEnumerable<Task> GetScheduledTasks() { lock (queued) return queued.ToArray(); }

        internal void RunQueued()
        {
            Task[] due;
            lock (queued) { due = queued.ToArray(); queued.Clear(); }
            foreach (Task task in due) TryExecuteTask(task);
        }
    }
}
