// Stand-in for the Tapdaq ad SDK (not served by any registry): only the calls AdsManager makes; ads load on the next frame and "show" by printing.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Tapdaq
{
    public static class AdManager
    {
        // Loaded ads not yet shown, keyed "adType:tag".
        static HashSet<string> loaded = new HashSet<string>();
        static bool bannerReady;

        // Not Tapdaq API: for the host, which shows whether the banner is up.
        public static bool IsBannerShowing { get; private set; }

        static AdManager()
        {
            PlayerLoop.Cleared += Clear;
        }

        public static void Init()
        {
            Console.WriteLine("[Tapdaq] init");
            PlayerLoop.Later(TDCallbacks.OnConfigLoaded);
        }

        public static void InitWithConsent(bool isConsentGiven)
        {
            Console.WriteLine("[Tapdaq] init with consent " + isConsentGiven);
            PlayerLoop.Later(TDCallbacks.OnConfigLoaded);
        }

        public static void LoadInterstitial(string tag)
        {
            Load("INTERSTITIAL", tag);
        }

        public static void LoadVideo(string tag)
        {
            Load("VIDEO", tag);
        }

        public static void LoadRewardedVideo(string tag)
        {
            Load("REWARD_AD", tag);
        }

        public static void LoadNativeAdvertForTag(string tag, TDNativeAdType nativeAdType)
        {
            Load("NATIVE_AD", tag);
        }

        public static bool IsInterstitialReady(string tag)
        {
            return loaded.Contains("INTERSTITIAL:" + tag);
        }

        public static bool IsVideoReady(string tag)
        {
            return loaded.Contains("VIDEO:" + tag);
        }

        public static bool IsRewardedVideoReady(string tag)
        {
            return loaded.Contains("REWARD_AD:" + tag);
        }

        public static bool IsNativeAdReady(TDNativeAdType nativeAdType)
        {
            foreach (string key in loaded)
            {
                if (key.StartsWith("NATIVE_AD:"))
                {
                    return true;
                }
            }
            return false;
        }

        public static void ShowInterstitial(string tag)
        {
            Show("INTERSTITIAL", "interstitial", tag);
        }

        public static void ShowVideo(string tag)
        {
            Show("VIDEO", "video", tag);
        }

        public static void ShowRewardVideo(string tag)
        {
            Show("REWARD_AD", "rewarded video", tag);
        }

        public static TDNativeAd GetNativeAd(TDNativeAdType nativeAdType, string tag)
        {
            return loaded.Contains("NATIVE_AD:" + tag) ? new TDNativeAd(nativeAdType, tag) : null;
        }

        // The native ad counts as shown once its impression is sent.
        public static void SendNativeImpression(TDNativeAd ad)
        {
            Console.WriteLine("[Tapdaq] showing native ad '" + ad.tag + "'");
            loaded.Remove("NATIVE_AD:" + ad.tag);
        }

        public static void SendNativeClick(TDNativeAd ad)
        {
            Console.WriteLine("[Tapdaq] native ad clicked '" + (ad == null ? "none" : ad.tag) + "'");
        }

        public static void RequestBanner(TDMBannerSize size)
        {
            Console.WriteLine("[Tapdaq] banner requested: " + size);
            PlayerLoop.Later(() =>
            {
                bannerReady = PlayerLoop.Online;
                Console.WriteLine("[Tapdaq] banner " + (bannerReady ? "loaded" : "not available"));
            });
        }

        public static bool IsBannerReady()
        {
            return bannerReady;
        }

        public static void ShowBanner(TDBannerPosition position)
        {
            IsBannerShowing = bannerReady;
            Console.WriteLine(bannerReady ? "[Tapdaq] banner shown at " + position : "[Tapdaq] no banner to show");
        }

        public static void HideBanner()
        {
            IsBannerShowing = false;
            Console.WriteLine("[Tapdaq] banner hidden");
        }

        public static void LoadMoreAppsWithConfig(TDMoreAppsConfig config)
        {
            Console.WriteLine("[Tapdaq] more apps loaded");
        }

        public static void ShowMoreApps()
        {
            Console.WriteLine("[Tapdaq] showing more apps");
        }

        // Nothing to pause: no ad session runs here.
        public static void OnApplicationPause(bool isPaused)
        {
        }

        public static void SetUserSubjectToGDPR(TDStatus status)
        {
            Console.WriteLine("[Tapdaq] user subject to GDPR: " + status);
        }

        public static void SetConsentGiven(bool isConsentGiven)
        {
            Console.WriteLine("[Tapdaq] consent given: " + isConsentGiven);
        }

        public static void SetIsAgeRestrictedUser(bool isAgeRestricted)
        {
            Console.WriteLine("[Tapdaq] age restricted user: " + isAgeRestricted);
        }


        static void Load(string adType, string tag)
        {
            PlayerLoop.Later(() =>
            {
                // An online load always fills here; a real ad network can answer with no fill
                // while online, and then AdNotAvailable is raised.
                if (PlayerLoop.Online)
                {
                    loaded.Add(adType + ":" + tag);
                    TDCallbacks.OnAdAvailable(new TDAdEvent(adType, tag));
                }
                else
                {
                    TDCallbacks.OnAdNotAvailable(new TDAdEvent(adType, tag));
                }
            });
        }

        // The ad is up until the next frame, when it is closed (a rewarded one validated first).
        static void Show(string adType, string name, string tag)
        {
            if (!loaded.Remove(adType + ":" + tag))
            {
                Console.WriteLine("[Tapdaq] no " + name + " ready for '" + tag + "'");
                return;
            }
            Console.WriteLine("[Tapdaq] showing " + name + " '" + tag + "'");
            PlayerLoop.Later(() =>
            {
                if (adType == "REWARD_AD")
                {
                    // The reward is always valid in this stub; Tapdaq reports RewardValid as false
                    // when the server-side validation of the reward fails.
                    TDCallbacks.OnRewardVideoValidated(new TDVideoReward(true));
                }
                TDCallbacks.OnAdClosed(new TDAdEvent(adType, tag));
            });
        }


        static void Clear()
        {
            loaded.Clear();
            bannerReady = false;
            IsBannerShowing = false;
        }
    }
}
