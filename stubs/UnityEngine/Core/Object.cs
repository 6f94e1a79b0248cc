// Stand-in for UnityEngine.Object (Unity engine): names, ids, "fake null" after destruction, Destroy and Instantiate.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        static int nextId;
        [NonSerialized] readonly int instanceId = ++nextId;
        [NonSerialized] internal bool destroyed;
        string objectName = "";

        public virtual string name { get => objectName; set => objectName = value; }

        public int GetInstanceID() => instanceId;

        public override string ToString() => destroyed ? "null" : name + " (" + GetType().FullName + ")";

        // Unity's comparison: a destroyed object equals null.
        static bool Alive(Object o) => !ReferenceEquals(o, null) && !o.destroyed;

        public static bool operator ==(Object a, Object b)
        {
            if (ReferenceEquals(a, null)) return !Alive(b);
            if (ReferenceEquals(b, null)) return !Alive(a);
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => Alive(o);
        public override bool Equals(object other) => other is Object o ? this == o : other == null && !Alive(this);
        public override int GetHashCode() => instanceId;

        /// <summary>Destroys at the end of the frame; until then the object still answers.</summary>
        public static void Destroy(Object obj) { if (!ReferenceEquals(obj, null)) EngineHost.QueueDestroy(obj); }
        public static void DestroyImmediate(Object obj) { if (!ReferenceEquals(obj, null)) EngineHost.DestroyNow(obj); }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            // Given a child object, this stub marks the root GameObject of its hierarchy without
            // any message. Unity documents that DontDestroyOnLoad works only for root GameObjects
            // or components on them, and it logs a warning when given a child.
            if (go != null) go.transform.Root().gameObject.dontDestroy = true;
        }

        public static T Instantiate<T>(T original) where T : Object => Cloner.Clone(original, null, false, default, default);
        public static T Instantiate<T>(T original, Transform parent) where T : Object => Cloner.Clone(original, parent, false, default, default);
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object =>
            Cloner.Clone(original, null, true, position, rotation);
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object =>
            Cloner.Clone(original, parent, true, position, rotation);

        /// <summary>Active GameObjects, or components of T on active GameObjects (T may be an interface).</summary>
        public static T[] FindObjectsOfType<T>()
        {
            // Unity's FindObjectsOfType<T> constrains T to Object, so asking for an interface type
            // compiles only against this stub.
            var found = new List<T>();
            foreach (GameObject go in EngineHost.ActiveObjects)
            {
                if (go is T g) found.Add(g);
                foreach (Component c in go.components) if (c is T t && !c.destroyed) found.Add(t);
            }
            return found.ToArray();
        }
    }
}
