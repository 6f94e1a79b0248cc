// Stand-in for UnityEngine.Handheld (Unity mobile device API): there is no device spinner to show, so these do nothing.
namespace UnityEngine
{
    public static class Handheld
    {
        public static void StartActivityIndicator() { }
        public static void StopActivityIndicator() { }
    }
}
