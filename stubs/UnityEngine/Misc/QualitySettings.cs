// Stand-in for UnityEngine.QualitySettings (Unity engine): the current quality level is kept, nothing is rendered.
namespace UnityEngine
{
    public static class QualitySettings
    {
        static int level;

        public static int GetQualityLevel() => level;
        public static void SetQualityLevel(int index) => level = index < 0 ? 0 : index;
    }
}
