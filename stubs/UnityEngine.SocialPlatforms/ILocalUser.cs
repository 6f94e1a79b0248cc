// Stand-in for UnityEngine.SocialPlatforms.ILocalUser (Unity social API): the signed-in player; no sign-in service here, so never authenticated.
namespace UnityEngine.SocialPlatforms
{
    public interface ILocalUser
    {
        string userName { get; }
        bool authenticated { get; }
    }

    internal class LocalUser : ILocalUser
    {
        // Unity's name for a player who has not signed in.
        public string userName { get; } = "Uninitialized";
        public bool authenticated { get; } = false;
    }
}
