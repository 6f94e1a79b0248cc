// Stand-in for the Unity player loop (Unity engine): scenes, the frame loop, life-cycle messages and destruction; the host's API.
using System;
using System.Collections.Generic;
using System.Runtime.ExceptionServices;
using System.Threading.Tasks;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class EngineHost
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();   // creation order
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<Timer> invokes = new List<Timer>();
        static readonly Dictionary<int, (string name, Action build)> scenes = new Dictionary<int, (string, Action)>();
        static readonly List<Object> doomed = new List<Object>();
        static readonly List<AsyncOperation> loads = new List<AsyncOperation>();
        static int pendingLoad = -1;
        static bool building, inFrame, quit;
        internal static int hold;   // > 0 while Instantiate builds a clone: no messages yet
        internal static Scene activeScene = new Scene(-1, "");

        internal sealed class Timer { public MonoBehaviour owner; public string method; public double due; public float repeat; public bool dead; }

        /// <summary>True while a scene method runs: Awake/OnEnable of what it creates wait until it returns.</summary>
        public static bool IsBuildingScene => building;

        /// <summary>Live active GameObjects (no prefabs), in creation order.</summary>
        public static IReadOnlyList<GameObject> ActiveObjects => objects.FindAll(g => g.activeInHierarchy);
        /// <summary>Every live object of the loaded scenes, active or not (prefabs left out).</summary>
        public static IReadOnlyList<GameObject> SceneObjects => objects.FindAll(g => !g.IsPrefab && !g.destroyed);

        public static void RegisterScene(int buildIndex, string name, Action build) => scenes[buildIndex] = (name, build);

        /// <summary>Marks an object (and its hierarchy) as a prefab: no messages, not found, kept over scene loads; Instantiate makes live clones.</summary>
        public static void MakePrefab(GameObject go)
        {
            go.transform.Root().gameObject.prefab = true;
            Sync(go);
        }

        public static void Run(int frames) { for (int i = 0; i < frames; i++) Frame(); }

        /// <summary>Runs frames until s seconds of game time have passed (frames of 0.02 s while timeScale is 0).</summary>
        public static void Seconds(float s)
        {
            for (double passed = 0; passed < s - 1e-5; passed += Time.timeScale > 0f ? Time.deltaTime : Time.Step) Frame();
        }

        /// <summary>One frame: Start, FixedUpdate, physics, Update, coroutines, Invoke, LateUpdate, render, destruction, scene loads, input.</summary>
        public static void Frame()
        {
            var frame = new Task(FrameBody);
            frame.RunSynchronously(FrameScheduler.Instance);
            if (frame.IsFaulted) ExceptionDispatchInfo.Capture(frame.Exception.InnerException).Throw();
        }

        static void FrameBody()
        {
            inFrame = true;
            try
            {
                Time.frameCount++;
                Time.now += Time.deltaTime;
                Starts();
                if (Time.timeScale > 0f)
                {
                    // FixedUpdate and Physics.Simulate run exactly once per frame here, with the
                    // frame's deltaTime as the step, while Unity runs FixedUpdate zero or more
                    // times per frame so that physics always advances in steps of
                    // Time.fixedDeltaTime.
                    Each("FixedUpdate");
                    Physics.Simulate(Time.deltaTime);
                    Starts();
                }
                Each("Update");
                FrameScheduler.Instance.RunQueued();
                foreach (Coroutine co in coroutines.ToArray()) co.Tick();
                coroutines.RemoveAll(c => c.Finished);
                Invokes();
                Each("LateUpdate");
                Renderer.RenderFrame();
                EndOfFrame();
                Input.NextFrame();
            }
            finally { inFrame = false; }
        }

        /// <summary>OnApplicationQuit on every behaviour of the live objects (once, until Reset).</summary>
        public static void Quit()
        {
            if (quit) return;
            quit = true;
            foreach (GameObject go in ActiveObjects) go.Message("OnApplicationQuit");
        }

        /// <summary>For tests: every object goes (without messages), scenes, coroutines, timers and Time start afresh.</summary>
        public static void Reset()
        {
            foreach (GameObject go in objects) { go.destroyed = true; foreach (Component c in go.components) c.destroyed = true; }
            objects.Clear(); coroutines.Clear(); invokes.Clear(); doomed.Clear(); loads.Clear(); scenes.Clear();
            pendingLoad = -1; building = quit = false; hold = 0;
            activeScene = new Scene(-1, "");
            Time.Reset();
        }

        internal static void Register(GameObject go) => objects.Add(go);

        static void Starts()
        {
            foreach (MonoBehaviour mb in Live())
                if (!mb.started && mb.awoken && mb.enabled && mb.owner.activeInHierarchy)
                {
                    mb.started = true;
                    Messages.Send(mb, "Start");
                }
        }

        static void Each(string message)
        {
            foreach (MonoBehaviour mb in Live())
                if (mb.started && mb.enabled && !mb.destroyed && mb.owner.activeInHierarchy) Messages.Send(mb, message);
        }

        static List<MonoBehaviour> Live()
        {
            var list = new List<MonoBehaviour>();
            foreach (GameObject go in objects)
                if (go.activeInHierarchy)
                    foreach (Component c in go.components) if (c is MonoBehaviour mb) list.Add(mb);
            return list;
        }

        static void Invokes()
        {
            foreach (Timer t in invokes.ToArray())
            {
                if (t.dead || t.owner.destroyed) { t.dead = true; continue; }
                if (!t.owner.owner.activeInHierarchy || Time.now + 1e-6 < t.due) continue;
                if (t.repeat > 0f) t.due += t.repeat; else t.dead = true;
                Messages.Send(t.owner, t.method);
            }
            invokes.RemoveAll(t => t.dead);
        }

        internal static void CancelInvokes(Predicate<Timer> which)
        {
            foreach (Timer t in invokes) if (which(t)) t.dead = true;
            invokes.RemoveAll(t => t.dead);
        }

        // ---- life cycle ----

        /// <summary>Brings the behaviours of go's hierarchy in line with its activity: Awake/OnEnable, or OnDisable (and stopped coroutines).</summary>
        internal static void Sync(GameObject go, bool withChildren = true)
        {
            if (building || hold > 0 || go.destroyed) return;
            foreach (Component c in go.components.ToArray()) if (c is MonoBehaviour mb) Sync(mb);
            if (withChildren) foreach (Transform child in go.transform) Sync(child.gameObject);
        }

        internal static void Sync(MonoBehaviour mb)
        {
            if (building || hold > 0 || mb.destroyed) return;
            if (mb.owner.activeInHierarchy)
            {
                if (!mb.awoken)
                {
                    mb.awoken = true;
                    Messages.Send(mb, "Awake");
                    if (mb.destroyed || !mb.owner.activeInHierarchy) return;
                }
                if (mb.enabled && !mb.enabledCalled) { mb.enabledCalled = true; Messages.Send(mb, "OnEnable"); }
                else if (!mb.enabled && mb.enabledCalled) { mb.enabledCalled = false; Messages.Send(mb, "OnDisable"); }
            }
            else
            {
                if (mb.enabledCalled) { mb.enabledCalled = false; Messages.Send(mb, "OnDisable"); }
                foreach (Coroutine co in coroutines) if (co.owner == mb) co.stopped = true;
            }
        }

        // ---- destruction ----

        internal static void QueueDestroy(Object obj)
        {
            if (!obj.destroyed && !doomed.Contains(obj)) doomed.Add(obj);
        }

        static void EndOfFrame()
        {
            for (int guard = 0; guard < 100 && doomed.Count > 0; guard++)   // OnDestroy may destroy more
            {
                var due = doomed.ToArray();
                doomed.Clear();
                foreach (Object o in due) DestroyNow(o);
            }
            foreach (AsyncOperation op in loads.ToArray())
            {
                // Progress rises by a fixed 0.02 per end-of-frame pass instead of following real
                // loading work as in Unity, so an operation needs about 45 frames (0.02 × 45 =
                // 0.9) before allowSceneActivation is even looked at.
                if (op.progress < 0.9f) { op.progress = Math.Min(0.9f, op.progress + 0.02f); continue; }
                if (!op.allowSceneActivation) continue;
                loads.Remove(op);
                if (!RequestLoad(op.sceneIndex)) continue;   // a scene that is not there yet: it says so at activation
                Load(op.sceneIndex);
                op.progress = 1f;
                op.isDone = true;
            }
            if (pendingLoad >= 0) Load(pendingLoad);
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj.destroyed) return;
            if (obj is GameObject go)
            {
                var all = new List<GameObject>();
                Subtree(go, all);
                foreach (GameObject g in all)
                    foreach (Component c in g.components.ToArray())
                        if (c is MonoBehaviour mb && mb.enabledCalled) { mb.enabledCalled = false; Messages.Send(mb, "OnDisable"); }
                foreach (GameObject g in all)
                    foreach (Component c in g.components.ToArray())
                        if (c is MonoBehaviour mb && mb.awoken) Messages.Send(mb, "OnDestroy");
                go.transform.Detach();
                foreach (GameObject g in all) { g.destroyed = true; foreach (Component c in g.components) c.destroyed = true; }
                objects.RemoveAll(g => g.destroyed);
            }
            else if (obj is Transform)
                Debug.LogError("Can't destroy Transform component of '" + obj.name + "'. Destroy the GameObject instead.");
            else if (obj is Component c)
            {
                if (c is MonoBehaviour mb)
                {
                    if (mb.enabledCalled) { mb.enabledCalled = false; Messages.Send(mb, "OnDisable"); }
                    if (mb.awoken) Messages.Send(mb, "OnDestroy");
                }
                c.owner.components.Remove(c);
                c.destroyed = true;
            }
            else
            {
                if (obj is ScriptableObject) { Messages.Send(obj, "OnDisable"); Messages.Send(obj, "OnDestroy"); }
                obj.destroyed = true;
            }
        }

        static void Subtree(GameObject go, List<GameObject> all)
        {
            all.Add(go);
            foreach (Transform child in go.transform) Subtree(child.gameObject, all);
        }

        // ---- scenes ----

        internal static bool RequestLoad(int index)
        {
            if (scenes.ContainsKey(index)) return true;
            Debug.LogError("Scene " + index + " is not registered");
            return false;
        }

        internal static void LoadAtEndOfFrame(int index)
        {
            if (!RequestLoad(index)) return;
            if (inFrame) pendingLoad = index; else Load(index);
        }

        internal static AsyncOperation LoadAsync(int index)
        {
            var op = new AsyncOperation { sceneIndex = index };
            loads.Add(op);
            return op;
        }

        /// <summary>Destroys every root object not kept by DontDestroyOnLoad (prefabs stay), then builds the scene.</summary>
        static void Load(int index)
        {
            pendingLoad = -1;
            foreach (GameObject go in objects.ToArray())
                if (!go.destroyed && go.transform.parent == null && !go.dontDestroy && !go.prefab) DestroyNow(go);
            var scene = scenes[index];
            activeScene = new Scene(index, scene.name);
            building = true;
            try { scene.build(); }
            finally { building = false; }
            foreach (GameObject go in objects.ToArray()) Sync(go, false);   // the deferred Awake/OnEnable, in creation order
        }
    }
}
