// Stand-in for UnityEngine.YieldInstruction, Coroutine, WaitForSeconds and AsyncOperation (Unity engine): what a coroutine may wait on.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    /// <summary>A scene load in progress: progress rises to 0.9, then waits for allowSceneActivation.</summary>
    public class AsyncOperation : YieldInstruction
    {
        internal int sceneIndex;
        public float progress { get; internal set; }
        public bool isDone { get; internal set; }
        public bool allowSceneActivation { get; set; } = true;
    }

    /// <summary>A running coroutine: a stack of enumerators (nested IEnumerators run to their end first).</summary>
    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour owner;
        internal readonly IEnumerator root;
        readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal bool stopped, done;
        object waitOn;      // null (next frame), Coroutine, AsyncOperation
        double resumeAt;    // for WaitForSeconds
        int lastFrame = -1;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            root = routine;
            stack.Push(routine);
        }

        internal bool Finished => done || stopped || owner.destroyed;

        /// <summary>Called once per frame in the coroutine phase: resumes if what it waits on is over.</summary>
        internal void Tick()
        {
            if (Finished || lastFrame == Time.frameCount) return;
            if (waitOn is Coroutine c && !c.Finished) return;
            if (waitOn is AsyncOperation op && !op.isDone) return;
            if (Time.now + 1e-6 < resumeAt) return;
            Step();
        }

        /// <summary>Runs the routine up to its next yield.</summary>
        internal void Step()
        {
            lastFrame = Time.frameCount;
            waitOn = null;
            resumeAt = 0;
            while (stack.Count > 0)
            {
                IEnumerator top = stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e) { Debug.LogException(e); done = true; return; }
                if (Finished) return;
                if (!more) { stack.Pop(); continue; }
                object y = top.Current;
                if (y is IEnumerator nested) { stack.Push(nested); continue; }
                if (y is WaitForSeconds w) resumeAt = Time.now + w.seconds;
                else if (y is Coroutine || y is AsyncOperation) waitOn = y;
                return;
            }
            done = true;
        }
    }
}
