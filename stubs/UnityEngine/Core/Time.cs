// Stand-in for UnityEngine.Time (Unity engine): game time advancing 0.02 s per frame, scaled by timeScale.
namespace UnityEngine
{
    public static class Time
    {
        internal const float Step = 0.02f;
        internal static double now;        // scaled game time, summed in double
        static float scale = 1f;

        public static float time => (float)now;
        public static float deltaTime => Step * scale;
        public static float fixedDeltaTime => Step;
        public static int frameCount { get; internal set; }

        public static float timeScale
        {
            get => scale;
            set => scale = value < 0f ? 0f : value;
        }

        internal static void Reset() { now = 0; scale = 1f; frameCount = 0; }
    }
}
