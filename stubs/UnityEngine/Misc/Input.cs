// Stand-in for UnityEngine.Input (Unity engine): keys, axes, touches, mouse, accelerometer and gyro as set by the host.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    /// <summary>One finger on the screen; the host builds these with an object initializer.</summary>
    public struct Touch
    {
        public Vector2 position { get; set; }
        public Vector2 deltaPosition { get; set; }
        public TouchPhase phase { get; set; }
    }

    public class Gyroscope
    {
        internal Vector3 rate;
        internal Gyroscope() { }
        public bool enabled { get; set; }
        /// <summary>Zero while the gyro is disabled.</summary>
        public Vector3 rotationRate => enabled ? rate : Vector3.zero;
    }

    public static class Input
    {
        static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        static Touch[] touchList = new Touch[0];
        static bool mouse0, mouse0Down, mouse0Up;

        public static int touchCount => touchList.Length;
        public static Touch GetTouch(int index) => touchList[index];
        public static Touch[] touches => (Touch[])touchList.Clone();

        public static bool GetKey(KeyCode key) => held.Contains(key);
        public static bool GetKeyDown(KeyCode key) => down.Contains(key);
        public static bool GetKeyUp(KeyCode key) => up.Contains(key);

        public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out float v) ? v : 0f;
        public static float GetAxisRaw(string axisName) => GetAxis(axisName);

        public static bool GetMouseButton(int button) => button == 0 && mouse0;
        public static bool GetMouseButtonDown(int button) => button == 0 && mouse0Down;
        public static bool GetMouseButtonUp(int button) => button == 0 && mouse0Up;
        public static Vector3 mousePosition { get; private set; }

        public static Vector3 acceleration { get; private set; }
        public static Gyroscope gyro { get; } = new Gyroscope();

        // ---- host API ----

        /// <summary>Press or release a key; GetKeyDown/GetKeyUp answer true during the next frame.</summary>
        public static void SetKey(KeyCode key, bool isDown)
        {
            if (isDown && held.Add(key)) down.Add(key);
            else if (!isDown && held.Remove(key)) up.Add(key);
        }

        public static void SetAxis(string name, float value) => axes[name] = value;

        /// <summary>The touches on screen from now on (none when called without arguments).</summary>
        public static void SetTouches(params Touch[] touches) => touchList = touches == null ? new Touch[0] : (Touch[])touches.Clone();

        public static void SetAcceleration(Vector3 value) => acceleration = value;

        public static void SetMouse(Vector3 position, bool button0)
        {
            mousePosition = position;
            if (button0 && !mouse0) mouse0Down = true;
            if (!button0 && mouse0) mouse0Up = true;
            mouse0 = button0;
        }

        public static void SetGyroRotationRate(Vector3 rate) => gyro.rate = rate;

        /// <summary>Called by the frame loop at the end of each frame: the one-frame Down/Up flags end.</summary>
        internal static void NextFrame()
        {
            down.Clear();
            up.Clear();
            mouse0Down = mouse0Up = false;
        }
    }
}
