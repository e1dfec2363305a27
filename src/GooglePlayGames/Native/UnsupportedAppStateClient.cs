#if (!UNITY_IPHONE || NO_GPGS) && !UNITY_ANDROID

namespace GooglePlayGames.Native
{
    using GooglePlayGames.BasicApi;

    // A placeholder app state implementation if we're compiling for
    // a platform app state doesn't work on.
    internal class UnsupportedAppStateClient : AppStateClient
    {
        public UnsupportedAppStateClient()
        {
        }

        public void LoadState(int slot, OnStateLoadedListener listener)
        {
            throw new System.NotImplementedException("App State is not supported on this platform.");
        }

        public void UpdateState(int slot, byte[] data, OnStateLoadedListener listener)
        {
            throw new System.NotImplementedException("App State is not supported on this platform.");
        }
    }
}

#endif
