// Stand-in for UnityEngine.MonoBehaviour (Unity engine): script component with life-cycle state, coroutines and Invoke.
using System;
using System.Collections;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        // Life-cycle state: Awake called, OnEnable called (and no OnDisable since), Start called.
        [NonSerialized] internal bool awoken, enabledCalled, started;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (routine == null) return null;
            if (!owner.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
                return null;
            }
            var co = new Coroutine(this, routine);
            EngineHost.coroutines.Add(co);
            co.Step();
            return co;
        }

        public void StopCoroutine(Coroutine routine) { if (routine != null) routine.stopped = true; }

        public void StopCoroutine(IEnumerator routine)
        {
            foreach (Coroutine co in EngineHost.coroutines) if (co.owner == this && co.root == routine) co.stopped = true;
        }

        public void StopAllCoroutines()
        {
            foreach (Coroutine co in EngineHost.coroutines) if (co.owner == this) co.stopped = true;
        }

        public void Invoke(string methodName, float time) => AddInvoke(methodName, time, -1f);
        /// <summary>
        /// A repeatRate of 0 or less gives a single call here, because the timer only repeats when
        /// repeat &gt; 0; Unity throws for a repeat rate that small.
        /// </summary>
        public void InvokeRepeating(string methodName, float time, float repeatRate) => AddInvoke(methodName, time, repeatRate);

        void AddInvoke(string methodName, float time, float repeat)
        {
            if (Messages.Find(GetType(), methodName, 0) == null)
                Debug.LogError("Trying to Invoke method: " + GetType().Name + "." + methodName + " couldn't be called.");
            else EngineHost.invokes.Add(new EngineHost.Timer { owner = this, method = methodName, due = Time.now + time, repeat = repeat });
        }

        public void CancelInvoke() => EngineHost.CancelInvokes(i => i.owner == this);
        public void CancelInvoke(string methodName) => EngineHost.CancelInvokes(i => i.owner == this && i.method == methodName);
    }
}
