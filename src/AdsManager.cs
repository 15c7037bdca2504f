/*
 * Runs the Tapdaq ad SDK for the game. Start initialises it, with consent passed if the prompt was
 * already shown. Once the SDK config loads, it requests the banner, then each configured placement
 * in turn, then a native cross-promo ad. SDK callbacks keep each placement's hasLoaded flag in
 * step and reload whatever was just closed. The Show methods record currentIndex before showing,
 * and the close callback reads it back to pay rewarded callbacks. Unready static and video
 * interstitials fall back to each other, and an unready native ad falls back to a static
 * interstitial.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine;
using Tapdaq;
using UnityEngine.UI;

public class AdsManager : MonoBehaviour
{
    /// <summary>
    /// Indexes into this array are what callers pass to the Show, Is...Available and Load methods;
    /// Constants.AdStaticPlacementIndex and Constants.AdVideoPlacementIndex must also point into
    /// it.
    /// </summary>
    public PlacementType[] AdPlacements;

    /// <summary>
    /// Start overwrites this in both branches, so the inspector value is replaced at start-up.
    /// </summary>
    public TDMBannerSize BannerSize;
    public TDBannerPosition BannerPosition;

    [Header("Runtime")]
    public int currentIndex;
    /// <summary>
    /// Set by every ShowVideoInterstitial call, even when the static fallback or nothing was shown,
    /// and cleared by ShowNativeAd.
    /// </summary>
    public bool lastWasVideo;

    /// <summary>
    /// A valid validation raises this and the next OnAdClosed consumes it, so the reward lands only
    /// after the ad is dismissed.
    /// </summary>
    public bool RewardIsDue;

    Sprite nativeAdSprite;
    /// <summary>
    /// Filled when the SDK reports a native ad available and set to null after a click, until the
    /// next availability callback.
    /// </summary>
    TDNativeAd myNativeAd;

    public string NativeAdPlacement = "cpad";
    public bool lastWasCrossPromo = true;

    // Use this for initialization
    void Start()
    {
        // A stored 1 means the consent prompt was already shown.
        if(PrivacyConsent.HasShownConsent == 1)
        {
            AdManager.InitWithConsent(true);
        }
        else
        {
            AdManager.Init();
        }

        if (IsPhone())
        {
            BannerSize = TDMBannerSize.BANNER;
        }
        else
        {
            BannerSize = TDMBannerSize.LEADERBOARD;
        }
    }
 
    void OnEnable()
    {
        // Handlers attach here and detach in OnDisable, so the static SDK events stop reaching a
        // disabled or destroyed manager.
        TDCallbacks.TapdaqConfigLoaded += OnTapdaqConfigLoaded;
        TDCallbacks.TapdaqConfigFailedToLoad += OnTapdaqConfigFailToLoad;
        TDCallbacks.AdAvailable += OnAdAvailable;
        TDCallbacks.AdNotAvailable += OnAdNotAvailable;
        TDCallbacks.AdClosed += OnAdClosed;
        TDCallbacks.RewardVideoValidated += OnRewardVideoValidated;


    }

    void OnDisable()
    {
        TDCallbacks.TapdaqConfigLoaded -= OnTapdaqConfigLoaded;
        TDCallbacks.TapdaqConfigFailedToLoad -= OnTapdaqConfigFailToLoad;
        TDCallbacks.AdAvailable -= OnAdAvailable;
        TDCallbacks.AdNotAvailable -= OnAdNotAvailable;
        TDCallbacks.AdClosed -= OnAdClosed;
        TDCallbacks.RewardVideoValidated -= OnRewardVideoValidated;

    }

    void OnTapdaqConfigLoaded()
    {
        // The banner request waits one second while placement loading starts at once; LoadAds is
        // started by name, so StopCoroutine("LoadAds") can stop it.
        Invoke("LoadBanner", 1.0f);
        StartCoroutine("LoadAds");
        LoadNativeAd(NativeAdPlacement);
    }

    void OnTapdaqConfigFailToLoad(TDAdError error)
    {
        Debug.Log("LoadConfig triggered");
    }

    /// <summary>
    /// Requests one placement every three seconds, and waits even after skipped ones, so five
    /// placements take fifteen seconds. Flags are tested static, then video, then rewarded, so each
    /// placement gets at most one request. Interstitials are skipped once ads are removed, but
    /// rewarded videos are still requested. Placements already marked hasLoaded are skipped.
    /// </summary>
    IEnumerator LoadAds()
    {
        for (int a = 0; a < AdPlacements.Length; a++)
        {
            if (AdPlacements[a].IsStaticInterstitial && PreferenceManager.AdsRemoved == 0 && !AdPlacements[a].hasLoaded)
            {
                LoadStaticInterstitial(a);
            }
            else if (AdPlacements[a].IsVideoInterstitial && PreferenceManager.AdsRemoved == 0 && !AdPlacements[a].hasLoaded)
            {
                LoadVideoInterstitial(a);

            }
            else if (AdPlacements[a].IsRewardedVideo && !AdPlacements[a].hasLoaded)
            {
                LoadRewardedVideoInterstitial(a);
            }

            yield return new WaitForSeconds(3.0f); ;
        }
    }

    /// <summary>
    /// Every placement whose tag matches is marked, so placements that share a tag all become
    /// ready. A matching native event fetches the large ad object that ShowNativeAd later displays.
    /// </summary>
    void OnAdAvailable(TDAdEvent e)
    {
        for (int a = 0; a < AdPlacements.Length; a++)
        {
            if (e.adType == "INTERSTITIAL" && e.tag == AdPlacements[a].PlacementTag)
            {
                AdPlacements[a].hasLoaded = true;
            }
            else if (e.adType == "VIDEO" && e.tag == AdPlacements[a].PlacementTag)
            {
                AdPlacements[a].hasLoaded = true;
            }
            else if (e.adType == "REWARD_AD" && e.tag == AdPlacements[a].PlacementTag)
            {
                AdPlacements[a].hasLoaded = true;
            }

        }


        if (e.adType == "NATIVE_AD" && e.tag == NativeAdPlacement)
        {
            myNativeAd = AdManager.GetNativeAd(TDNativeAdType.LARGE, NativeAdPlacement);
        }
    }

    /// <summary>
    /// Clearing hasLoaded means LoadAds would no longer skip these placements.
    /// </summary>
    void OnAdNotAvailable(TDAdEvent e)
    {
        for (int a = 0; a < AdPlacements.Length; a++)
        {
            if (e.adType == "INTERSTITIAL" && e.tag == AdPlacements[a].PlacementTag)
            {
                AdPlacements[a].hasLoaded = false;
            }
            else if (e.adType == "VIDEO" && e.tag == AdPlacements[a].PlacementTag)
            {
                AdPlacements[a].hasLoaded = false;
            }
            else if (e.adType == "REWARD_AD" && e.tag == AdPlacements[a].PlacementTag)
            {
                AdPlacements[a].hasLoaded = false;
            }

        }
    }

    /// <summary>
    /// For a matching full-screen placement of any type, this stops game audio and sets
    /// Time.timeScale to 0.
    /// </summary>
    void OnAdWillShow(TDAdEvent e)
    {
        print("HH: ********* OnAdWillShow **********");
        ReferenceManager.instance.audioHandler.StopSound();

        for (int a = 0; a < AdPlacements.Length; a++)
        {
            if (e.adType == "INTERSTITIAL" && e.tag == AdPlacements[a].PlacementTag)
            {
                Time.timeScale = 0.0f;
            }
            else if (e.adType == "VIDEO" && e.tag == AdPlacements[a].PlacementTag)
            {
                Time.timeScale = 0.0f;
            }
            else if (e.adType == "REWARD_AD" && e.tag == AdPlacements[a].PlacementTag)
            {
                Time.timeScale = 0.0f;
            }
        }
    }
    void OnAdClosed(TDAdEvent e)
    {
        print("HH: ************ OnAdClosed **********");
        // Listeners are cleared right after they run, so a later reward for this placement runs
        // only listeners added after this one. The lifetime count of watched ads also rises by
        // one.
        if (RewardIsDue)
        {
            RewardIsDue = false;
            AdPlacements[currentIndex].CallbackEvent.Invoke();
            Debug.Log("Reward Due: " + currentIndex);

            ReferenceManager.instance.adManager.AdPlacements[currentIndex].CallbackEvent.RemoveAllListeners();
            ReferenceManager.instance.audioHandler.StopSound();
            PreferenceManager.GetTotalAdsWatched = PreferenceManager.GetTotalAdsWatched + 1;
        }

        // The closed placement is marked unloaded and requested again at once. Its Shown analytics
        // event is sent at close time.
        for (int a = 0; a < AdPlacements.Length; a++)
        {
            if (e.adType == "INTERSTITIAL" && e.tag == AdPlacements[a].PlacementTag)
            {
                AdPlacements[a].hasLoaded = false;
                LoadStaticInterstitial(a);
                GAManager.instance.DesignEvent("Tapdaq:" + AdPlacements[a].AdName + ":Shown");
            }
            else if (e.adType == "VIDEO" && e.tag == AdPlacements[a].PlacementTag)
            {
                AdPlacements[a].hasLoaded = false;
                LoadVideoInterstitial(a);
                GAManager.instance.DesignEvent("Tapdaq:" + AdPlacements[a].AdName + ":Shown");
            }
            else if (e.adType == "REWARD_AD" && e.tag == AdPlacements[a].PlacementTag)
            {
                AdPlacements[a].hasLoaded = false;
                LoadRewardedVideoInterstitial(a);
                GAManager.instance.DesignEvent("Tapdaq:" + AdPlacements[a].AdName + ":Shown");
            }
        }

        if (e.adType == "NATIVE_AD" && e.tag == NativeAdPlacement)
        {
            LoadNativeAd(NativeAdPlacement);
            GAManager.instance.DesignEvent("Tapdaq:CrossPromotion:Shown");
        }
    }

    /// <summary>
    /// An invalid reward leaves RewardIsDue as it was, so an earlier unpaid flag is still paid on
    /// the next close.
    /// </summary>
    void OnRewardVideoValidated(TDVideoReward videoReward)
    {
        if (videoReward.RewardValid)
        {
            RewardIsDue = true;
        }
        else
        {
            Debug.Log("Reward Invalid");
        }
    }

    // Test Function for Reward
    public void testForReward()
    {
        // Unlike OnAdClosed, this neither clears the listeners nor counts a watched ad.
        AdPlacements[currentIndex].CallbackEvent.Invoke();
    }
    /// <summary>
    /// Each Load helper requests the placement's tag from the SDK and logs a Load event named after
    /// its AdName.
    /// </summary>
    void LoadStaticInterstitial(int Index)
    {
        AdManager.LoadInterstitial(AdPlacements[Index].PlacementTag);
        GAManager.instance.DesignEvent("Tapdaq:" + AdPlacements[Index].AdName + ":Load");
    }

    void LoadVideoInterstitial(int Index)
    {
        AdManager.LoadVideo(AdPlacements[Index].PlacementTag);
        GAManager.instance.DesignEvent("Tapdaq:" + AdPlacements[Index].AdName + ":Load");
    }

    void LoadRewardedVideoInterstitial(int Index)
    {
        AdManager.LoadRewardedVideo(AdPlacements[Index].PlacementTag);
        GAManager.instance.DesignEvent("Tapdaq:" + AdPlacements[Index].AdName + ":Load");
    }


    void LoadNativeAd(string Placement)
    {
        AdManager.LoadNativeAdvertForTag(Placement, TDNativeAdType.LARGE);
        GAManager.instance.DesignEvent("Tapdaq:CrossPromotion:Load");
    }

    /// <summary>
    /// Once ads are removed this requests nothing, and that includes the calls made from
    /// ShowBanner.
    /// </summary>
    void LoadBanner()
    {
        if (PreferenceManager.AdsRemoved == 0)
        {
            AdManager.RequestBanner(BannerSize);
        }
    }

    /// <summary>
    /// If the static placement at Index is not ready, it is requested again and the video placement
    /// at Constants.AdVideoPlacementIndex is tried. If that is not ready either, it is requested
    /// and GameManager.RemoveOneTurnPlayed is called. For example, ShowStaticInterstitial(0) with
    /// no static ad but a ready video ends with currentIndex equal to the video index and
    /// lastWasVideo true.
    /// </summary>
    public void ShowStaticInterstitial(int Index)
    {
        currentIndex = Index;
        if (AdManager.IsInterstitialReady(AdPlacements[currentIndex].PlacementTag))
        {
            ReferenceManager.instance.audioHandler.StopSound();
            AdManager.ShowInterstitial(AdPlacements[currentIndex].PlacementTag);
            GAManager.instance.DesignEvent("Tapdaq:" + AdPlacements[Index].AdName + ":Showcall");
        }
        else
        {
            print("HH: Static Not Ready");
            // If Static is Not Ready then Play Video.
            LoadStaticInterstitial(currentIndex);
            if (AdManager.IsVideoReady(AdPlacements[Constants.AdVideoPlacementIndex].PlacementTag))
            {
                ShowVideoInterstitial(Constants.AdVideoPlacementIndex);
            }
            else
            {
                LoadVideoInterstitial(Constants.AdVideoPlacementIndex);
                GameManager.RemoveOneTurnPlayed();
            }
        }
        lastWasCrossPromo = false;
    }

    /// <summary>
    /// This is ShowStaticInterstitial with the formats swapped: an unready video falls back to the
    /// static placement at Constants.AdStaticPlacementIndex.
    /// </summary>
    public void ShowVideoInterstitial(int Index)
    {
        currentIndex = Index;
        if (AdManager.IsVideoReady(AdPlacements[currentIndex].PlacementTag))
        {
            ReferenceManager.instance.audioHandler.StopSound();
            AdManager.ShowVideo(AdPlacements[currentIndex].PlacementTag);
            GAManager.instance.DesignEvent("Tapdaq:" + AdPlacements[Index].AdName + ":Showcall");
        }
        else
        {
            print("HH: Video Not Ready");
            // If Video is Not Ready then Play Static.
            LoadVideoInterstitial(currentIndex);
            if (AdManager.IsInterstitialReady(AdPlacements[Constants.AdStaticPlacementIndex].PlacementTag))
            {
                ShowStaticInterstitial(Constants.AdStaticPlacementIndex);
            }
            else
            {
                LoadStaticInterstitial(Constants.AdStaticPlacementIndex);
                GameManager.RemoveOneTurnPlayed();
            }
        }
        lastWasVideo = true;
    }

    /// <summary>
    /// When the ad is ready, the loose screen is told the continue video started before the SDK
    /// shows it. When it is not, the listeners are removed so this attempt's callback cannot fire
    /// on a later close. The placement is then requested again and a no-ads popup appears.
    /// </summary>
    public void ShowRewardedVideoInterstitial(int Index)
    {
        currentIndex = Index;
        if (AdManager.IsRewardedVideoReady(AdPlacements[currentIndex].PlacementTag))
        {
            ReferenceManager.instance.audioHandler.StopSound();
            ReferenceManager.instance.uiManager.PanelsRerefences["LooseScreen"].GetComponent<LooseScreen>().OnConitneVideoStarted();
            AdManager.ShowRewardVideo(AdPlacements[currentIndex].PlacementTag);
            GAManager.instance.DesignEvent("Tapdaq:" + AdPlacements[Index].AdName + ":Showcall");
        }
        else
        {
            ReferenceManager.instance.adManager.AdPlacements[currentIndex].CallbackEvent.RemoveAllListeners();
            LoadRewardedVideoInterstitial(currentIndex);
            ShowPopup();
        }
    }


    // Checking Reward Availablility
    public bool IsRewardedAvailable(int Index)
    {
        // These availability checks ask the SDK by tag and never read hasLoaded.
        return AdManager.IsRewardedVideoReady(AdPlacements[Index].PlacementTag);
    }

    public bool IsVideoAvailable(int Index)
    {
        return AdManager.IsVideoReady(AdPlacements[Index].PlacementTag);
    }

    public bool IsStaticAvailable(int Index)
    {
        return AdManager.IsInterstitialReady(AdPlacements[Index].PlacementTag);
    }

    /// <summary>
    /// When no banner is ready or ads are removed, this call only requests one, so the banner
    /// appears on a later ShowBanner call.
    /// </summary>
    public void ShowBanner()
    {
        if (Tapdaq.AdManager.IsBannerReady() && PreferenceManager.AdsRemoved == 0)
        {
            Tapdaq.AdManager.ShowBanner(BannerPosition);
        }
        else
        {
            LoadBanner();
        }
    }

    public void HideBanner()
    {
        AdManager.HideBanner();
    }

    public void LoadMoreApps()
    {
        AdManager.LoadMoreAppsWithConfig(new TDMoreAppsConfig());
    }

    public void ShowMoreApps()
    {
        AdManager.ShowMoreApps();
    }

    /// <summary>
    /// Wraps the whole texture in a sprite with a centred pivot and sizes the image from the ad
    /// type. A texture that has not loaded is logged and nothing is shown.
    /// </summary>
    void DisplayNativeAd(TDNativeAd myNativeAd, Image image, TDNativeAdType nativeAdType)
    {
        Texture2D texture2d = myNativeAd.texture;
        if (texture2d == null)
        {
            Debug.LogError("HH: Texture not loaded");
            return;
        }

        Sprite sprite = Sprite.Create(texture2d, new Rect(0, 0, texture2d.width, texture2d.height), Vector2.one * 0.5f);

        if (sprite != null)
        {
            image.rectTransform.sizeDelta = nativeAdType.ToVector2();

            image.sprite = sprite;
            image.gameObject.SetActive(true);

        }
    }

    /// <summary>
    /// A ready native ad has its texture loaded asynchronously; display, click wiring and the
    /// impression report all happen in that callback. Otherwise the native ad is requested again
    /// and a ready static interstitial is shown instead, or else requested.
    /// </summary>
    public void ShowNativeAd(string placement)
    {
        HideBanner();
        lastWasCrossPromo = true;
        lastWasVideo = false;
        if (AdManager.IsNativeAdReady(TDNativeAdType.LARGE))
        {
            myNativeAd.LoadTexture((TDNativeAd obj) =>
            {
                DisplayNativeAd(obj, ReferenceManager.instance.uiManager.GetNativeAdImage(), TDNativeAdType.LARGE);
                GAManager.instance.DesignEvent("Tapdaq:CrossPromotion:Showcall");
                print("HH: Cross Promo Ad Inside");
                // Assign the Function 
                // Removed first, so a native ad shown again in the session still runs the click once.
                ReferenceManager.instance.uiManager.GetNativeAdImage().gameObject.GetComponent<Button>().onClick.RemoveListener(OnNativeAdClicked);
                ReferenceManager.instance.uiManager.GetNativeAdImage().gameObject.GetComponent<Button>().onClick.AddListener(OnNativeAdClicked);
                ReferenceManager.instance.adManager.HideBanner();
                AdManager.SendNativeImpression(myNativeAd);
            });
        }
        else
        {
            print("HH: Cross Promo Not Ready");
            LoadNativeAd(NativeAdPlacement);

            if (AdManager.IsInterstitialReady(AdPlacements[Constants.AdStaticPlacementIndex].PlacementTag))
            {
                ShowStaticInterstitial(Constants.AdStaticPlacementIndex);
            }
            else
            {
                LoadStaticInterstitial(Constants.AdStaticPlacementIndex);
            }

        }
    }

    /// <summary>
    /// The ad is dropped after the click is reported, so a later show needs OnAdAvailable to fetch
    /// a new one.
    /// </summary>
    void OnNativeAdClicked()
    {
        AdManager.SendNativeClick(myNativeAd);
        myNativeAd = null;
        ReferenceManager.instance.uiManager.OnNativeAdClicked();
        GAManager.instance.DesignEvent("Tapdaq:CrossPromotion:Click");
    }

    void OnApplicationPause(bool pauseStatus)
    {
        AdManager.OnApplicationPause(pauseStatus);
    }

    // Device Screen 
    public bool IsPhone()
    {
        // Estimates the screen diagonal in inches. For example, 1080 by 1920 pixels at 480 dpi
        // gives 2.25 by 4 inches, about 4.6 inches diagonal, which counts as a phone. Only Android
        // and iOS screens over 6.5 inches count as tablets; every other platform reports a phone.
        // A dpi of 0 makes the inches infinite, which counts as a tablet on those two platforms.
        float widthInches = Screen.width / Screen.dpi;
        float heightInches = Screen.height / Screen.dpi;
        float diagonalInches = Mathf.Sqrt(Mathf.Pow(widthInches, 2) + Mathf.Pow(heightInches, 2));
        Debug.Log("Getting device inches: " + diagonalInches);
        if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
        {
            if (diagonalInches > 6.5f)
            {                
                // Tablet
                return false;
            }
        }
        return true;
    }


    /// <summary>
    /// Both the OK button and a tap outside the popup only log.
    /// </summary>
    void ShowPopup()
    {
        MNPopup popup = new MNPopup("No Ads ", "No Ad available right now. Make sure you are connected to active internet.");

        // Adding first button.
        popup.AddAction("OK", () => { Debug.Log("action 1 action callback"); });

        // Listener that will be invoked when user taps outside alert popup. This call backs are not set by default.
        popup.AddDismissListener(() => { Debug.Log("dismiss listener"); });

        popup.Show();
    }


    /// <summary>
    /// GDPR subject, consent given and age restricted are all set to true.
    /// </summary>
    public void SetConsentForAds()
    {
        AdManager.SetUserSubjectToGDPR(TDStatus.TRUE);
        AdManager.SetConsentGiven(true);
        AdManager.SetIsAgeRestrictedUser(true);
    }
}

/// <summary>
/// Inspector data for one placement. LoadAds reads the three type flags, and the SDK callbacks
/// write hasLoaded at run time.
/// </summary>
[System.Serializable]
public class PlacementType
{
    public string AdName;
    public string PlacementTag;
    public bool IsStaticInterstitial;
    public bool IsVideoInterstitial;
    public bool IsRewardedVideo;

    /// <summary>
    /// OnAdClosed invokes and then empties this after a validated reward; a failed rewarded show
    /// also empties it.
    /// </summary>
    [ConditionalHide("IsRewardedVideo", true)]
    public UnityEvent CallbackEvent;

    [Header("RunTime")]
    public bool hasLoaded;
}
