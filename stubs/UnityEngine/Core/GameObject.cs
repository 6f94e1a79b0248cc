// Stand-in for UnityEngine.GameObject (Unity engine): components, activation, tags, Find and messages.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        [NonSerialized] internal readonly List<Component> components = new List<Component>();
        [NonSerialized] internal bool dontDestroy, prefab;
        bool active = true;

        public GameObject() : this("New Game Object") { }
        public GameObject(string name) : this(name, true) { }

        public GameObject(string name, params Type[] components) : this(name, true)
        {
            foreach (Type t in components) AddComponent(t);
        }

        internal GameObject(string name, bool withTransform)
        {
            this.name = name;
            if (withTransform) Attach(new Transform());
            EngineHost.Register(this);
        }

        public Transform transform => (Transform)components[0];
        public GameObject gameObject => this;
        /// <summary>
        /// Any string is taken as a tag here, and CompareTag only compares strings; Unity throws
        /// when an undefined tag is assigned and logs an error when CompareTag is given one.
        /// </summary>
        public string tag { get; set; } = "Untagged";
        public bool CompareTag(string tag) => this.tag == tag;

        public bool activeSelf => active;
        public bool activeInHierarchy => !destroyed && !IsPrefab && InHierarchy;
        internal bool InHierarchy => active && (transform.parent == null || transform.parent.gameObject.InHierarchy);
        internal bool IsPrefab => transform.Root().gameObject.prefab;

        public void SetActive(bool value)
        {
            if (active == value) return;
            active = value;
            EngineHost.Sync(this);
        }

        public static GameObject Find(string name)
        {
            // A name holding '/' is matched whole against each object's own name here, whereas
            // Unity's GameObject.Find reads it as a path through the hierarchy.
            foreach (GameObject go in EngineHost.ActiveObjects) if (go.name == name) return go;
            return null;
        }

        internal void Attach(Component c)
        {
            c.gameObject = this;
            components.Add(c);
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type type)
        {
            if (typeof(Transform).IsAssignableFrom(type))
            {
                if (type == typeof(RectTransform) && !(transform is RectTransform)) transform.SwapFor(new RectTransform());
                return transform;
            }
            var c = (Component)Activator.CreateInstance(type, true);
            Attach(c);
            EngineHost.Sync(this);
            return c;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components) if (c is T t) return t;
            return default;
        }

        public Component GetComponent(Type type)
        {
            foreach (Component c in components) if (type.IsInstanceOfType(c)) return c;
            return null;
        }

        public T[] GetComponents<T>()
        {
            var list = new List<T>();
            foreach (Component c in components) if (c is T t) list.Add(t);
            return list.ToArray();
        }

        public T GetComponentInChildren<T>(bool includeInactive = false)
        {
            T[] all = GetComponentsInChildren<T>(includeInactive);
            return all.Length > 0 ? all[0] : default;
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            var list = new List<T>();
            Collect(transform, includeInactive, list);
            return list.ToArray();
        }

        static void Collect<T>(Transform t, bool includeInactive, List<T> list)
        {
            if (!includeInactive && !t.gameObject.InHierarchy) return;
            foreach (Component c in t.gameObject.components) if (c is T x) list.Add(x);
            foreach (Transform child in t) Collect(child, includeInactive, list);
        }

        /// <summary>Calls the method of that name (any access, also on base classes) on every MonoBehaviour of this object.
        /// A method with no parameters is called without the arguments. Exceptions go to Debug.LogException.</summary>
        internal void Message(string method, params object[] args)
        {
            foreach (Component c in components.ToArray())
                if (c is MonoBehaviour mb && !mb.destroyed) Messages.Send(mb, method, args);
        }
    }
}
