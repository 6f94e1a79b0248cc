// Stand-in for UnityEngine.SystemInfo (Unity engine): a fixed device with no graphics API.
namespace UnityEngine.Rendering
{
    public enum GraphicsDeviceType { Null = 4 }
}

namespace UnityEngine
{
    public static class SystemInfo
    {
        public static string deviceModel => "StandIn";
        public static Rendering.GraphicsDeviceType graphicsDeviceType => Rendering.GraphicsDeviceType.Null;
    }
}
