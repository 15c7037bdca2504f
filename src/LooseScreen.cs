/*
 * Drives the game-over screen, which has a continue view with a countdown and a replay view. Each
 * enable restarts the countdown from the length captured on first enable, refreshes best score,
 * lives and gem text, and schedules the remove-ads and item-popup checks by name with Invoke.
 * ActivateContinueScreen starts the countdown, and Update ticks it and switches to the replay view
 * at zero; the store and shop buttons clear isTimeRunning and pause the countdown audio.
 * Continuing goes through a heart, a rewarded ad or, when continue ads are removed, directly, and
 * each path ends in uiManager.ContinueGame with this object disabled.
 */
using UnityEngine;
using UnityEngine.UI;

public class LooseScreen : MonoBehaviour
{
    public AudioClip LoseScreenSfx;
    public ScaleRepeate FireScaleAnimation;
    public float continueTime; //countdown timer
    /// <summary>
    /// Holds the inspector countdown length, because Update counts continueTime itself down and
    /// OnItemPurchase zeroes it.
    /// </summary>
    private float savedContinueTime;
    public Text contTimeText;
    public AudioSource contTimeSfx;
    public AudioSource continuePanel;
    public GameObject ContinueScreen;
    public GameObject ReplayScreen;

    public Image PlaceHolder;
    public Sprite ReplayPlaceHolder;
    public Sprite ContinuePlaceHolder;

    public GameObject ContinueText;

    public Text ScoreText;
    public Text ContScoreText;

    public Text BestScoreText;
    public Text fireballCounter;

    [SerializeField]
    GameObject LikePopUp;

    public DailyRewardManager dailyRewardLooseScreen;

    /// <summary>
    /// Only ActivateContinueScreen sets this true, and Update ticks the countdown only while it is
    /// set.
    /// </summary>
    public bool isTimeRunning = false;
    public int CoinsInSession;

    public GameObject NativeAdParent;
    public Image NativeAdImage;

    public Text ExtraLifeText;

    /// <summary>
    /// Tracks whether LikePopUp is showing, so OnLikeButton can toggle it.
    /// </summary>
    bool isPopOn = false;


    public GameObject buyItemsText;
    public GameObject missionsText;

    void OnEnable()
    {

        ReferenceManager.instance.adManager.ShowBanner();

        //if normal camera is still active due to any error then destroy it
        if (ReferenceManager.instance.playerCameraFolllow.gameObject.activeInHierarchy)
        {
            Destroy(ReferenceManager.instance.playerCameraFolllow.gameObject);
        }

        BestScoreText.text = "BEST " + PreferenceManager.GetScore + "m";

        ReferenceManager.instance.uiManager.InvokeGemCallBack();

        // A zero saved value means nothing has been captured yet. If the inspector length is
        // itself 0, the capture repeats on every enable.
        if (savedContinueTime == 0)
        {
            savedContinueTime = continueTime;
        }

        // Restores the full length on each reopen, so a run that left 1.7 seconds starts again at,
        // say, 5.
        continueTime = savedContinueTime;

        ExtraLifeText.text = "x" + PreferenceManager.GetTotalLifes;

        // The animation plays only on an exact match with the maximum; any lower count leaves it
        // untouched.
        if (PreferenceManager.GetTotalFireballs == Constants.MaximumFireballsPerLife)
        {
            //animation
            FireScaleAnimation.playAnimation();
        }

        ReferenceManager.instance.audioHandler.StopSound();

        // The DoubleCoins perk is reset when the run ends on this screen.
        if (PreferenceManager.GetPerksState == Constants.DoubleCoins)
        {
            GameManager.instance.ResetPerks();
        }

        // Invoke finds methods by name, so renaming CheckRemoveAds or CheckItemPopupsStates
        // silently stops these calls. The 1 s delay runs the remove-ads check before the 3 s
        // item-popup check.
        Invoke("CheckRemoveAds", 1f);

        Invoke("CheckItemPopupsStates", 3f);
    }

    void OnDisable()
    {
        // Hides both hint texts whenever the screen closes, so a hint shown late by the 3 s Invoke
        // does not linger.
        DisableAllPopups();
    }

    void DisableAllPopups()
    {
        // stops other popups to clash
        buyItemsText.SetActive(false);
        missionsText.SetActive(false);
    }

    void CheckRemoveAds()
    {
        // With RemoveAdAlertCount at, say, 3, sessions 3, 6 and 9 qualify. The > 0 test stops
        // session 0 from matching, since every count divides 0. Ads must also not be removed and
        // hasUsedContinue must be false.
        if (PreferenceManager.GetTotalSessions > 0 && PreferenceManager.GetTotalSessions % Constants.RemoveAdAlertCount == 0 && PreferenceManager.AdsRemoved == 0 && !GameManager.instance.hasUsedContinue)
        {
            Debug.Log("Y u no buy?");
            ReferenceManager.instance.uiManager.PanelsRerefences["RemoveAds"].SetActive(true);
        }
    }

    void CheckItemPopupsStates()
    {
        // Exact equality, so each hint shows in only one session. If both counts were equal, the
        // buy-items hint would win.
        if (PreferenceManager.GetTotalSessions == Constants.BuyItemAlertCount)
        {
            buyItemsText.SetActive(true);
        }
        else if (PreferenceManager.GetTotalSessions == Constants.MissionAlertCount)
        {
            missionsText.SetActive(true);
        }
    }

    void DeactivateWinParticles()
    {
        ReferenceManager.instance.utilityRefrences.WinParticles.SetActive(false);
    }
    // Update is called once per frame
    void Update()
    {
        // The back key resets to the menu through OnBackButton, even while the countdown runs.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            OnBackButton();
        }


        if (isTimeRunning)
        {
            PlayCountDownSfx();
            // continueTime is decremented inside the RoundToInt call, so the stored float falls
            // each frame and only the display is rounded. With 2.6 left and a 0.016 s frame, it
            // becomes 2.584 and the text shows 3.
            contTimeText.text =  Mathf.RoundToInt(continueTime -= Time.deltaTime).ToString();
           
            // The flag is cleared first, so this block runs once; the countdown audio stops and
            // the replay view replaces the continue view.
            if (continueTime <= 0)
            {
                isTimeRunning = false;
                StopCountDownSfx();
                ActivateReplayScreen();
            }
        }
    }

    public void PlayCountDownSfx()
    {
        // Sound plays only when the stored sound state is 1.
        if (PreferenceManager.GetSoundState == 1)
        {
            // This runs every frame, so the isPlaying checks keep the clips from restarting until
            // they finish.
            if (!contTimeSfx.isPlaying)
            {
                contTimeSfx.Play();
            }

            if (!continuePanel.isPlaying)
            {
                continuePanel.Play();
            }
        }
    }

    void StopCountDownSfx()
    {
        contTimeSfx.Stop();
        continuePanel.Stop();
    }
	
    /// <summary>
    /// Stopping the countdown here keeps Update from switching to the replay view while the video
    /// plays.
    /// </summary>
    public void OnConitneVideoStarted()
    {
        StopCountDownSfx();
        isTimeRunning = false;
    }

    /// <summary>
    /// The replay view is hidden before the continue view appears, and only then does the countdown
    /// start.
    /// </summary>
    public void ActivateContinueScreen()
    {
        ReplayScreen.SetActive(false);
        ContinueScreen.SetActive(true);
        isTimeRunning = true;
    }

    /// <summary>
    /// Leaves isTimeRunning alone; callers clear it before they get here.
    /// </summary>
    public void ActivateReplayScreen()
    {
        ContinueScreen.SetActive(false);
        ReplayScreen.SetActive(true);
    }

    public void OnMissionButton()
    {
        DeactivateLikePopUP();
        DisableAllPopups();

        if (continuePanel.isPlaying)
        { continuePanel.Pause(); }

        ReferenceManager.instance.uiManager.ActivatePanel("Missions");
    }
    public void OnBackButton()
    {
        // Clears the tutorial obstacle flag and marks this as not a replay before
        // uiManager.OnReset runs.
        ReferenceManager.instance.utilityRefrences.tutorialObstacle.isMoved = false;
        GameManager.isPlayAgain = false;
        ReferenceManager.instance.uiManager.OnReset();

    }

    public void OnCoinsIcon()
    {
        ReferenceManager.instance.uiManager.ActivatePanel("Store");
        // Pausing rather than stopping keeps the playback position of both countdown clips.
        isTimeRunning = false;
        if(contTimeSfx.isPlaying)
        { contTimeSfx.Pause(); }
        if (continuePanel.isPlaying)
        {
            continuePanel.Pause();
            Debug.Log("paused");
        }
    }

    public void SetScore(int score)
    {
        // Both the replay and continue score texts get the same value, so either view shows it.
        ScoreText.text = score + "m";
        ContScoreText.text = score + "m";
    }


    public void PlayAgain()
    {
        GameManager.instance.isTutorialObstacle = false;
        ReferenceManager.instance.utilityRefrences.tutorialObstacle.isMoved = false;
        // isPlayAgain is set to true before OnReset, so any code the reset runs sees the replay
        // choice; OnBackButton sets false on the same path.
        GameManager.isPlayAgain = true;
        ReferenceManager.instance.uiManager.OnReset();

        // Counts a new session, which feeds the session-based checks on the next enable.
        PreferenceManager.GetTotalSessions++;
    }

    public void OnExtraLifeButton()
    {
        // A heart continues the run at once; with none left, the store opens instead.
        if (ReferenceManager.instance.heartsManager.GetCurrentHeart() > 0)
        {
            isTimeRunning = false;
            // Deactivating runs OnDisable, which hides the hint popups, before the heart is spent.
            this.gameObject.SetActive(false);

            // Exactly one heart is taken per continue.
            ReferenceManager.instance.heartsManager.RemoveHeart(1);
            ReferenceManager.instance.uiManager.ContinueGame();
        }
        else
        {
            isTimeRunning = false;
            if (contTimeSfx.isPlaying)
            { contTimeSfx.Pause(); }
            if (continuePanel.isPlaying)
            {
                continuePanel.Pause();
            }
            // The countdown is paused rather than ended, so a purchase in the store can still lead
            // to a continue.
            ReferenceManager.instance.uiManager.ActivatePanel("Store");
        }

    }

    public void OnNoThanksButton()
    {
        isTimeRunning = false;
        StopCountDownSfx();
        // Also stops the AudioSource on this GameObject, on top of the two countdown sources.
        GetComponent<AudioSource>().Stop();
        ActivateReplayScreen();
    }

    public void OnFireballButton()
    {
        ReferenceManager.instance.uiManager.ActivatePanel("FireballStore");
        if (contTimeSfx.isPlaying)
        { contTimeSfx.Pause(); }
        if (continuePanel.isPlaying)
        {
            continuePanel.Pause();
        }
        if(GetComponent<AudioSource>().isPlaying)
        { GetComponent<AudioSource>().Pause(); }
        isTimeRunning = false;
    }

    public void OnContinue()
    {
        if (PreferenceManager.AdsRemovedContinue == 0)
        {
            // Clearing first leaves OnContinueWatched as the placement's only listener, so
            // repeated taps do not register it twice and earlier listeners do not fire.
            ReferenceManager.instance.adManager.AdPlacements[Constants.adRewardedVideoPlacementIndex].CallbackEvent.RemoveAllListeners();
            ReferenceManager.instance.adManager.AdPlacements[Constants.adRewardedVideoPlacementIndex].CallbackEvent.AddListener(OnContinueWatched);

            // The continue happens only when the ad invokes the callback registered above.
            ReferenceManager.instance.adManager.ShowRewardedVideoInterstitial(Constants.adRewardedVideoPlacementIndex);

        }
        else if (PreferenceManager.AdsRemovedContinue == 1)
        {
            // With continue ads removed, the reward is granted directly. Any other stored value
            // does nothing.
            OnContinueWatched();
        }
    }

    public void OnContinueWatched()
    {
        isTimeRunning = false;
        StopCountDownSfx();
        GetComponent<AudioSource>().Stop();
        // Disabling runs OnDisable, which hides popups before play resumes.
        this.gameObject.SetActive(false);

        ReferenceManager.instance.uiManager.ContinueGame();
    }

    public void OnLeaderboardButton()
    {
        ReferenceManager.instance.uiManager.OnLeaderBoard();

    }

    public void OnDailyRewardButton()
    {
    }

    public void OnLikeButton()
    {
        // Each tap flips the popup between shown and hidden.
        if (!isPopOn)
        {
            LikePopUp.SetActive(true);
            isPopOn = true;
        }
        else
        {
            DeactivateLikePopUP();
        }

    }

    public void OnItemStoreButton()
    {
        DeactivateLikePopUP();
        DisableAllPopups();

        ReferenceManager.instance.uiManager.ActivatePanel("Shop");

        if (contTimeSfx.isPlaying)
        { contTimeSfx.Pause(); }
        if (continuePanel.isPlaying)
        {
            continuePanel.Pause();
        }
        isTimeRunning = false;
    }

    public void OnItemUpgradeButton()
    {
        DeactivateLikePopUP();
        DisableAllPopups();

        if (continuePanel.isPlaying)
        { continuePanel.Pause(); }

        isTimeRunning = false;

        ReferenceManager.instance.uiManager.ActivatePanel("Shop");
        // After the Shop panel opens, its item scroller is snapped to index 3.
        ReferenceManager.instance.uiManager.PanelsRerefences["Shop"].GetComponent<Shop>().ItemScroller.SnapToThisIndex(3);
    }

    public void OnFacebookButton()
    {
        DeactivateLikePopUP();
        // Closes the like popup, then opens a fixed external page through Application.OpenURL.
        Application.OpenURL("https://www.facebook.com/samplestudio/");
    }

    public void OnRateButton()
    {
        DeactivateLikePopUP();
        // Closes the like popup before showing the rate prompt.
        RateUS.AskForRateUs();
    }

    public void OnInstagramButton()
    {
        DeactivateLikePopUP();
        Application.OpenURL("https://www.instagram.com/samplestudio/");
    }

    public void DeactivateLikePopUP()
    {
        LikePopUp.SetActive(false);
        isPopOn = false;
    }

    /// <summary>
    /// Zeroing makes the next Update end the countdown and show the replay view, but only while
    /// isTimeRunning is set. Otherwise the next OnEnable restores the length from
    /// savedContinueTime.
    /// </summary>
    public void OnItemPurchase()
    {
        //can continue call revive otherwise
        continueTime = 0;
    }
    

    public void OnNativeAdCloseButton()
    {
        // Hides the native ad container and records the close as an analytics design event.
        NativeAdParent.gameObject.SetActive(false);
        GAManager.instance.DesignEvent("Tapdaq:CrossPromotion:Close");
    }
}
