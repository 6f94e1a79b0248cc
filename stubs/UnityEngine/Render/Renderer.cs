// Stand-in for UnityEngine.Renderer, MeshRenderer, MeshFilter and Mesh (Unity rendering): visibility to the main camera, no picture.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Renderer : Component
    {
        internal static readonly List<Renderer> all = new List<Renderer>();

        public Renderer() { all.Add(this); }

        public bool enabled { get; set; } = true;
        public Material sharedMaterial { get; set; }
        [NonSerialized] bool ownMaterial, visible;

        /// <summary>The first read after an assignment gives this renderer its own copy of the shared material.</summary>
        public Material material
        {
            get
            {
                if (!ownMaterial)
                {
                    Material copy = sharedMaterial != null ? new Material(sharedMaterial) : new Material((Shader)null) { name = "Default-Material" };
                    copy.name += " (Instance)";
                    sharedMaterial = copy;
                    ownMaterial = true;
                }
                return sharedMaterial;
            }
            set { sharedMaterial = value; ownMaterial = false; } // shared: the next read copies it
        }

        /// <summary>True while the main camera sees it (see RenderFrame).</summary>
        public bool isVisible => visible;

        /// <summary>Called by the frame loop after LateUpdate. A renderer is visible while enabled, active and in front of
        /// Camera.main between its near and far clip planes: OnBecameVisible/OnBecameInvisible on a change,
        /// OnWillRenderObject each frame while visible (Camera.current is the main camera meanwhile), then OnPostRender on the camera's object.</summary>
        internal static void RenderFrame()
        {
            all.RemoveAll(r => r == null);
            Camera cam = Camera.main;
            Camera.current = cam;
            try
            {
                foreach (Renderer r in all.ToArray())
                {
                    if (r == null) continue;
                    bool active = r.gameObject.activeInHierarchy;
                    bool now = active && r.enabled && cam != null && cam.Sees(r.transform.position);
                    if (now != r.visible)
                    {
                        r.visible = now;
                        if (active) Send(r.gameObject, now ? "OnBecameVisible" : "OnBecameInvisible");
                    }
                    if (now) Send(r.gameObject, "OnWillRenderObject");
                }
                if (cam != null) Send(cam.gameObject, "OnPostRender");
            }
            finally { Camera.current = null; }
        }

        /// <summary>Render messages reach enabled scripts only.</summary>
        static void Send(GameObject go, string message)
        {
            foreach (MonoBehaviour mb in go.GetComponents<MonoBehaviour>())
                if (mb && mb.enabled) Messages.Send(mb, message);
        }
    }

    public class MeshRenderer : Renderer { }

    public class MeshFilter : Component
    {
        public Mesh mesh { get; set; }
    }

    /// <summary>Placeholder geometry: a name only.</summary>
    public class Mesh : Object
    {
        public Mesh() { }
    }
}
