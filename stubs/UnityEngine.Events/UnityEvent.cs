// Stand-in for UnityEngine.Events.UnityEvent and its generic forms (Unity engine): a listener list called in order.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    /// <summary>Keeps the listeners in a plain list, so a clone made by Instantiate gets its own copy of it.</summary>
    [Serializable]
    public abstract class UnityEventBase
    {
        [SerializeField] private List<Delegate> m_Calls = new List<Delegate>();

        // A null listener is never called, as in Unity.
        protected void Add(Delegate call) { if (call != null) m_Calls.Add(call); }

        // Removes every entry with the same target and method, as Unity does.
        protected void Remove(Delegate call) { m_Calls.RemoveAll(c => c.Equals(call)); }

        public void RemoveAllListeners() { m_Calls.Clear(); }

        // Invoke walks a copy: listeners added or removed while it runs count from the next Invoke.
        protected Delegate[] Calls() { return m_Calls.ToArray(); }
    }

    [Serializable]
    public class UnityEvent : UnityEventBase
    {
        public void AddListener(UnityAction call) { Add(call); }
        public void RemoveListener(UnityAction call) { Remove(call); }
        public void Invoke() { foreach (UnityAction c in Calls()) c(); }
    }

    [Serializable]
    public class UnityEvent<T0> : UnityEventBase
    {
        public void AddListener(UnityAction<T0> call) { Add(call); }
        public void RemoveListener(UnityAction<T0> call) { Remove(call); }
        public void Invoke(T0 arg0) { foreach (UnityAction<T0> c in Calls()) c(arg0); }
    }

    [Serializable]
    public class UnityEvent<T0, T1> : UnityEventBase
    {
        public void AddListener(UnityAction<T0, T1> call) { Add(call); }
        public void RemoveListener(UnityAction<T0, T1> call) { Remove(call); }
        public void Invoke(T0 arg0, T1 arg1) { foreach (UnityAction<T0, T1> c in Calls()) c(arg0, arg1); }
    }
}
