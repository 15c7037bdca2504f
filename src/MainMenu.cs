/*
 * Runs the main menu panel. Each enable counts a session, shows a random hint and the best score,
 * and subscribes to the top-player event that OnDisable removes again. From the second enable on,
 * it also restarts music, adds the global best, shows the banner and may raise the remove-ads
 * panel. Buttons close the like popup and open other panels through uiManager. Play disables
 * itself and starts the game after a short delay, and OnTopPlayer switches between the normal and
 * Player of the Day visuals.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MainMenu : MonoBehaviour
{
    public Text HintText;
    public string[] Hints;

    public Toggle TutorialToggle;

    [SerializeField]
    GameObject LikePopUp;

    public Text HighScoreText;

    public DailyRewardManager dailyRewardMainMenu;

    /// <summary>
    /// Tracks whether LikePopUp is showing, so OnLikeButton can toggle it.
    /// </summary>
    bool isPopOn = false;
    public GameObject AdPanel;
    public Button PlayButton;
    public GameObject removeAdsButton;

    //ITEM ITEM POPUPS

    public GameObject buyItemsText;
    public GameObject missionsText;

    //PLAYER OF THE DAY START

    [Header("Player Of The Day")]
    public GameObject[] listForNormalPlayer;     //normal player shape at Main Menu and others
    public GameObject[] listForPlayerOfTheDay;   //Player of the Day shape at Main Menu and others
    public PlayerOfTheDayUI playerOfDayUiScript; //Player of the Day UI at Main Menu

    public AudioSource PoDAudioSource;

    //PLAYER OF THE DAY END


    bool isFirstTime = true;

    private void Start()
    {
        // Start runs once per object, so launches are counted once even though OnEnable runs on
        // every return to the menu.
        PreferenceManager.GetTotalLaunches++;
        PreferenceManager.CurrentGameLaunch++;
    }

    void SetTutorialToggleState()
    {
        if (PreferenceManager.GetTutorialState == 1)
        {
            TutorialToggle.isOn = true;
        }
        else if (PreferenceManager.GetTutorialState == 0)
        {
            TutorialToggle.isOn = false;
        }
    }

    void OnEnable()
    {
        // Incremented on every enable, so each return to the menu is a new session.
        PreferenceManager.GetTotalSessions++;

        //Events
        LoginManager.OnTopPlayerRecieved += OnTopPlayer;

        //SET RANDOM HINT ON START
        HintText.text = "HINT: " + Hints[Random.Range(0, Hints.Length)];

        //SET SCORE TEXT VIA PLAYER PREFERENCES
        HighScoreText.text = "BEST SCORE: " + PreferenceManager.GetScore + "m";
        ReferenceManager.instance.uiManager.InvokeGemCallBack();

        //Ads
        if (!isFirstTime)
        {
            // This block is skipped on the first enable and runs on every later return to the
            // menu.
            ReferenceManager.instance.audioHandler.PlayMusic(ReferenceManager.instance.audioHandler.BgMusic);
            Invoke("ShowSmallCrossPromo", 2.5f);
            // Replaces the plain best-score text written above with the version that adds the
            // global best.
            SetHighScoreText();

            // ads
            ReferenceManager.instance.adManager.ShowBanner();

            // With RemoveAdAlertCount at, say, 4, sessions 4, 8 and 12 raise the panel, provided
            // ads are not removed.
            if (PreferenceManager.GetTotalSessions % Constants.RemoveAdAlertCount == 0 && PreferenceManager.AdsRemoved == 0)
            {
                Debug.Log("Y u no buy?");
                ReferenceManager.instance.uiManager.PanelsRerefences["RemoveAds"].SetActive(true);
            }
        }

        // Cleared only after the check, so only the very first enable skips the block above.
        isFirstTime = false;

        // A stored 1 hides the remove-ads button at once; any other value shows it after 2
        // seconds.
        if (PreferenceManager.AdsRemoved == 1)
        {
            removeAdsButton.SetActive(false);
        }
        else
        {
            Invoke("ShowRemoveAdsButton", 2f);
        }


        // Called by name, so renaming CheckItemPopupsStates silently stops the call.
        Invoke("CheckItemPopupsStates", 3f);
    }

    void OnDisable()
    {
        // Pairs with the subscription in OnEnable, so repeated enables do not stack duplicate
        // OnTopPlayer handlers.
        LoginManager.OnTopPlayerRecieved -= OnTopPlayer;
        DisableAllPopups();
    }

    void ShowRemoveAdsButton()
    {
        removeAdsButton.SetActive(true);
    }

    void CheckItemPopupsStates()
    {
        // Exact equality on the session count, so the buy-items hint appears in one session only.
        if (PreferenceManager.GetTotalSessions == Constants.BuyItemAlertCount)
        {
            buyItemsText.SetActive(true);
        }
        else if (PreferenceManager.GetTotalSessions == Constants.MissionAlertCount)
        {
        }
    }


    public void SetHighScoreText()
    {
        //SET SCORE TEXT VIA PLAYER PREFERENCES
        HighScoreText.text = "BEST SCORE: " + PreferenceManager.GetScore + "m";
        // The global figure never shows below the player's own best. With a local 120 and a global
        // 100, the text reads "BEST SCORE: 120m || GLOBAL BEST: 120m".
        if (PreferenceManager.GetScore >= ReferenceManager.instance.remoteSettingsManager.GlobalHighScore)
        {
            HighScoreText.text += " || GLOBAL BEST: " + PreferenceManager.GetScore + "m"; ;
        }
        else
        HighScoreText.text += " || GLOBAL BEST: " + ReferenceManager.instance.remoteSettingsManager.GlobalHighScore + "m"; ;
    }

    public void ShowSmallCrossPromo()
    {
    }


    public void OnCrossPromoClosed()
    {
        // Gives back the Play button that OnPlayButton disabled.
        PlayButton.interactable = true;
    }
    // Update is called once per frame
    void Update()
    {
        // The back key only closes the like popup here.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            DeactivateLikePopUP();
        }
    }
    public void OnPlayButton()
    {
        DeactivateLikePopUP();
        // Disabling blocks a second tap during the 0.25 s delay before gameplay starts.
        PlayButton.interactable = false;
        GameManager.instance.isTutorialObstacle = false;
        // Invoked by name, so renaming InvokingGamePlay breaks this silently.
        Invoke("InvokingGamePlay", 0.25f);
    }

    private void InvokingGamePlay()
    {
        // The tutorial runs only when the tutorial state is 1 and the HeadStart perk is not
        // selected; every other combination turns it off.
        if (PreferenceManager.GetTutorialState == 1)
        {
            if (PreferenceManager.GetPerksState != Constants.HeadStart)
            {
                GameManager.instance.isTutorialActive = true;
            }
            else
            {
                GameManager.instance.isTutorialActive = false;
            }
        }
        else
        {
            GameManager.instance.isTutorialActive = false;
        }

        // The menu panel is hidden before StartGame runs.
        ReferenceManager.instance.uiManager.DeactivatePanel("MainMenu");
        ReferenceManager.instance.uiManager.StartGame();
        // Re-enabled here, so the button works the next time the menu shows.
        PlayButton.interactable = true;
    }

    public void OnSettingsButton()
    {
        DeactivateLikePopUP();
        ReferenceManager.instance.uiManager.ActivatePanel("Settings");
    }

    public void OnCoinsIcon()
    {
        DeactivateLikePopUP();
        ReferenceManager.instance.uiManager.ActivatePanel("Store");

    }

    public void OnGameStatsButton()
    {
        DeactivateLikePopUP();
        ReferenceManager.instance.uiManager.ActivatePanel("GameStats");
    }

    public void OnMissionButton()
    {
        DeactivateLikePopUP();
        DisableAllPopups();
        ReferenceManager.instance.uiManager.ActivatePanel("Missions");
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

        // The store button snaps the shop scroller to index 0, while the upgrade button below
        // snaps it to index 3.
        ReferenceManager.instance.uiManager.PanelsRerefences["Shop"].GetComponent<Shop>().ItemScroller.SnapToThisIndex(0);
    }

    public void OnItemUpgradeButton()
    {
        DeactivateLikePopUP();
        DisableAllPopups();
        ReferenceManager.instance.uiManager.ActivatePanel("Shop");
        ReferenceManager.instance.uiManager.PanelsRerefences["Shop"].GetComponent<Shop>().ItemScroller.SnapToThisIndex(3);

    }

    public void OnFacebookButton()
    {
        DeactivateLikePopUP();
        Application.OpenURL("https://www.facebook.com/samplestudio/");
    }

    public void OnRateButton()
    {
        DeactivateLikePopUP();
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

    void DisableAllPopups()
    {
        // stops other popups to clash
        buyItemsText.SetActive(false);
        missionsText.SetActive(false);
    }

    public void OnIAP(int index)
    {
        // Passes the button's index straight to the IAP manager's purchase call.
        ReferenceManager.instance.iapManager.BuyIAP(index);
    }

    void OnTopPlayer()
    {
        // The two visual sets are always switched in opposite directions, so only one player look
        // shows.
        if (GameManager.instance.isMeATopPlayer)
        {
            //normal player shape at Main Menu and others
            for (int i = 0; i < listForNormalPlayer.Length; i++)
            {
                listForNormalPlayer[i].SetActive(false);
            }
            //Player of the Day shape at Main Menu and others
            for (int i = 0; i < listForPlayerOfTheDay.Length; i++)
            {
                listForPlayerOfTheDay[i].SetActive(true);
            }

            //play sound
            if (PreferenceManager.GetSoundState == 1)
            {
                // The Player of the Day sound plays only when the stored sound state is 1.
                PoDAudioSource.Play();
            }
        }
        else
        {
            //normal player shape at Main Menu and others
            for (int i = 0; i < listForNormalPlayer.Length; i++)
            {
                listForNormalPlayer[i].SetActive(true);
            }
            //Player of the Day shape at Main Menu and others
            for (int i = 0; i < listForPlayerOfTheDay.Length; i++)
            {
                listForPlayerOfTheDay[i].SetActive(false);
            }
        }
    }

}
