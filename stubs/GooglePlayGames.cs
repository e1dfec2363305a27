// Stand-in for the Play Games plugin (namespaces GooglePlayGames, GooglePlayGames.BasicApi), a sign-in service:
// its platform is the engine stand-in's local one under its own name, and the app state types are bare.
using UnityEngine;

namespace GooglePlayGames
{
    public class PlayGamesPlatform : UnityEngine.SocialPlatforms.Local
    {
        public static PlayGamesPlatform Instance { get; internal set; }

        /// <summary>
        /// Makes this platform the one that Social speaks to.
        /// </summary>
        public static PlayGamesPlatform Activate()
        {
            Social.Active = Instance;
            return Instance;
        }
    }
}

namespace GooglePlayGames.BasicApi
{
    public interface OnStateLoadedListener
    {
    }

    public interface AppStateClient
    {
        void LoadState(int slot, OnStateLoadedListener listener);

        void UpdateState(int slot, byte[] data, OnStateLoadedListener listener);
    }
}
