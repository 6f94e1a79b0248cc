// Stand-in for the UnityEngine.Serialization namespace (Unity engine): src only imports it, so it holds one empty placeholder.
namespace UnityEngine.Serialization
{
    internal static class Placeholder { }
}
