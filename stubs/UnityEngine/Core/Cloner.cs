// Stand-in for Unity's Instantiate (Unity engine serialiser): copies a hierarchy's serialised fields, remapping references into the clone.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    internal static class Cloner
    {
        const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        static readonly Assembly Engine = typeof(Object).Assembly;

        internal static T Clone<T>(T original, Transform parent, bool place, Vector3 position, Quaternion rotation) where T : Object
        {
            if (ReferenceEquals(original, null) || original.destroyed)
                throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject source = original as GameObject ?? (original as Component)?.gameObject;
            var map = new Dictionary<Object, Object>();
            if (source == null)
            {
                Object copy = (Object)New(original.GetType());
                map[original] = copy;
                CopyFields(original, copy, map);
                copy.name = original.name + "(Clone)";
                if (copy is ScriptableObject so) ScriptableObject.Wake(so);
                return (T)copy;
            }

            Transform src = source.transform;
            GameObject root;
            EngineHost.hold++; // no Awake/OnEnable before the fields are in
            try
            {
                root = MakeShells(source, map);
                foreach (var pair in new List<KeyValuePair<Object, Object>>(map))
                    if (!(pair.Key is GameObject)) CopyFields(pair.Key, pair.Value, map);
                root.name = source.name + "(Clone)";
                Transform t = root.transform;
                t.SetParent(parent, false);
                if (place) { t.position = position; t.rotation = rotation; }
                else if (parent == null) { t.position = src.position; t.rotation = src.rotation; }
            }
            finally { EngineHost.hold--; }
            EngineHost.Sync(root);
            return (T)map[original];
        }

        /// <summary>Creates the clone's GameObjects and components (constructors run, fields not yet copied), parent first.</summary>
        static GameObject MakeShells(GameObject source, Dictionary<Object, Object> map)
        {
            var go = new GameObject(source.name, false) { tag = source.tag };
            map[source] = go;
            foreach (Component c in source.components)
            {
                var copy = (Component)Activator.CreateInstance(c.GetType(), true);
                go.Attach(copy);
                map[c] = copy;
            }
            if (!source.activeSelf) go.SetActive(false);
            foreach (Transform child in source.transform)
            {
                GameObject clone = MakeShells(child.gameObject, map);
                clone.transform.SetParent(go.transform, false);
            }
            return go;
        }

        static readonly object Skip = new object(); // "not serialised: leave the clone's own value"

        static void CopyFields(object from, object to, Dictionary<Object, Object> map, int depth = 0)
        {
            for (Type t = from.GetType(); t != null && t != typeof(object); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(Fields))
                {
                    if (!Serialised(f)) continue;
                    object v = Convert(f.GetValue(from), map, depth, t.Assembly == Engine);
                    if (v != Skip) f.SetValue(to, v);
                }
        }

        /// <summary>Unity's rule for game fields: public or [SerializeField], not [NonSerialized], static, const or readonly.
        /// Fields of the engine stand-in itself: all but the bookkeeping ones marked [NonSerialized].</summary>
        static bool Serialised(FieldInfo f)
        {
            if (f.IsDefined(typeof(NonSerializedAttribute), false)) return false;
            if (f.DeclaringType.Assembly == Engine) return true;
            if (f.IsInitOnly || f.IsLiteral) return false;
            return f.IsPublic || f.IsDefined(typeof(SerializeField), true);
        }

        /// <summary>Plain data classes/structs copied field by field: the stand-in's own (AnimationCurve, UnityEvent...) and the game's [Serializable] ones.</summary>
        static bool Plain(Type t)
        {
            if (t.Assembly == Engine) return true;
            string asm = t.Assembly.GetName().Name;
            return t.IsDefined(typeof(SerializableAttribute), false) && t.Assembly != typeof(object).Assembly
                && !asm.StartsWith("System") && !asm.StartsWith("Microsoft");
        }

        static object Convert(object value, Dictionary<Object, Object> map, int depth, bool engine)
        {
            // A null field of a [Serializable] class, array or List stays null in this clone,
            // whereas Unity's serialiser gives the clone a fresh instance or an empty collection.
            if (value == null || value is string || value.GetType().IsPrimitive || value.GetType().IsEnum) return value;
            if (value is Object o) return map.TryGetValue(o, out Object mapped) ? mapped : o;
            if (value is Delegate d) return engine ? Rebind(d, map) : Skip;
            if (depth > 8) return Skip;
            Type type = value.GetType();
            if (value is Array arr && arr.Rank == 1)
            {
                var copy = Array.CreateInstance(type.GetElementType(), arr.Length);
                for (int i = 0; i < arr.Length; i++) copy.SetValue(Item(arr.GetValue(i), map, depth, engine), i);
                return copy;
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                var list = (IList)Activator.CreateInstance(type);
                foreach (object item in (IList)value) list.Add(Item(item, map, depth, engine));
                return list;
            }
            if (engine && value is IDictionary dict)
            {
                var copy = (IDictionary)Activator.CreateInstance(type);
                foreach (DictionaryEntry e in dict) copy[e.Key] = Item(e.Value, map, depth, engine);
                return copy;
            }
            if (!Plain(type)) return Skip;   // e.g. a HashSet: the clone keeps the one its constructor made
            if (type.IsValueType && type.Assembly == Engine) return value;
            object clone = type.IsValueType ? value : New(type);
            CopyFields(value, clone, map, depth + 1);
            return clone;
        }

        static object New(Type type)
        {
            try { return Activator.CreateInstance(type, true); }
            catch (MissingMethodException) { return RuntimeHelpers.GetUninitializedObject(type); }
        }

        static object Item(object item, Dictionary<Object, Object> map, int depth, bool engine)
        {
            object v = Convert(item, map, depth + 1, engine);
            return v == Skip ? item : v;
        }

        /// <summary>A listener bound to an object of the original hierarchy is bound to its counterpart in the clone.</summary>
        static Delegate Rebind(Delegate d, Dictionary<Object, Object> map)
        {
            Delegate result = null;
            foreach (Delegate part in d.GetInvocationList())
            {
                Delegate p = part.Target is Object t && map.TryGetValue(t, out Object m)
                    ? Delegate.CreateDelegate(part.GetType(), m, part.Method) : part;
                result = Delegate.Combine(result, p);
            }
            return result;
        }
    }
}
