// Stand-in for the Tapdaq ad SDK's data types (not served by any registry): the ones AdsManager uses.
using System;
using UnityEngine;

namespace Tapdaq
{
    public class TDAdEvent
    {
        public string adType;
        public string tag;

        public TDAdEvent(string adType, string tag)
        {
            this.adType = adType;
            this.tag = tag;
        }
    }

    public class TDAdError
    {
    }

    /// <summary>
    /// Only RewardValid is carried here; Tapdaq's reward also gives the reward's name and amount.
    /// </summary>
    public class TDVideoReward
    {
        public bool RewardValid;

        public TDVideoReward(bool rewardValid)
        {
            RewardValid = rewardValid;
        }
    }

    public class TDNativeAd
    {
        public Texture2D texture;
        internal string tag;
        TDNativeAdType type;

        internal TDNativeAd(TDNativeAdType type, string tag)
        {
            this.type = type;
            this.tag = tag;
        }

        // The image "downloads" by the next frame: a blank texture of the ad's size.
        public void LoadTexture(Action<TDNativeAd> onLoaded)
        {
            PlayerLoop.Later(() =>
            {
                Vector2 size = type.ToVector2();
                texture = new Texture2D((int)size.x, (int)size.y);
                onLoaded(this);
            });
        }
    }

    public enum TDNativeAdType
    {
        LARGE
    }

    public static class TDNativeAdTypeExtensions
    {
        public static Vector2 ToVector2(this TDNativeAdType type)
        {
            return new Vector2(1200, 627);
        }
    }

    public enum TDMBannerSize
    {
        BANNER,
        LEADERBOARD
    }

    public enum TDBannerPosition
    {
        Top,
        Bottom
    }

    public class TDMoreAppsConfig
    {
    }

    public enum TDStatus
    {
        TRUE
    }
}
