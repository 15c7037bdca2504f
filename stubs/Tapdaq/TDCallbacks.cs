// Stand-in for the Tapdaq ad SDK's events (not served by any registry): the ones AdsManager listens to.
using System;

namespace Tapdaq
{
    public static class TDCallbacks
    {
        public static event Action TapdaqConfigLoaded;
        public static event Action<TDAdError> TapdaqConfigFailedToLoad;
        public static event Action<TDAdEvent> AdAvailable;
        public static event Action<TDAdEvent> AdNotAvailable;
        public static event Action<TDAdEvent> AdClosed;
        public static event Action<TDVideoReward> RewardVideoValidated;

        // A fresh scene starts with no listeners: the old scene's AdsManager never got OnDisable.
        static TDCallbacks()
        {
            UnityEngine.PlayerLoop.Cleared += () =>
            {
                TapdaqConfigLoaded = null;
                TapdaqConfigFailedToLoad = null;
                AdAvailable = null;
                AdNotAvailable = null;
                AdClosed = null;
                RewardVideoValidated = null;
            };
        }

        internal static void OnConfigLoaded()
        {
            TapdaqConfigLoaded?.Invoke();
        }

        internal static void OnAdAvailable(TDAdEvent e)
        {
            AdAvailable?.Invoke(e);
        }

        internal static void OnAdNotAvailable(TDAdEvent e)
        {
            AdNotAvailable?.Invoke(e);
        }

        internal static void OnAdClosed(TDAdEvent e)
        {
            AdClosed?.Invoke(e);
        }

        internal static void OnRewardVideoValidated(TDVideoReward reward)
        {
            RewardVideoValidated?.Invoke(reward);
        }
    }
}
