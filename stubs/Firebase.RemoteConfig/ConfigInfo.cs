// Stand-in for Firebase.RemoteConfig.ConfigInfo (Firebase SDK): fetch information; the game reads none of it, so it holds nothing.
namespace Firebase.RemoteConfig
{
    public class ConfigInfo
    {
    }
}
