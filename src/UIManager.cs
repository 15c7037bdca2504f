/*
 * Builds the game's UI from prefabs and routes game events to the right panels. Start waits one
 * second, then Init instantiates every prefab in Panels under UICanvas, files each instance by its
 * tag in PanelsRerefences, and shows MainMenu half a second later. Almost every other method looks
 * panels up in that dictionary by tag, so they throw KeyNotFoundException if called before Init or
 * if a tag is missing. OnScore(true) counts points and checks distance missions; OnScore(false)
 * ends the run, records the score, checks missions and fireballs, and then shows the lose screen,
 * where either a continue or an ad follows. Remote settings start a separate chain:
 * GotRemoteSettings, then CheckIfCrossPromoAvailable, then spawnCrossAdPanel.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.SceneManagement;



public class UIManager : MonoBehaviour
{
    [Header("REFERENCES")]
    public Canvas UICanvas;
    public GameObject splash;
    /// <summary>
    /// Replaced in Init with the component held by the instantiated MainMenu panel, so any value
    /// set in the Inspector is overwritten.
    /// </summary>
    public  DailyRewardManager rewardMainMenu;
    /// <summary>
    /// Replaced in Init from the instantiated LooseScreen panel, like rewardMainMenu.
    /// </summary>
    public DailyRewardManager rewardLooseScreen;
    public GameObject AdPanelFull;
    public GameObject LeaderBoardPanel;
    /// <summary>
    /// One-shot guard that lets only the first remote-settings notification start the cross-promo
    /// check on this instance.
    /// </summary>
    public bool hasShownAd;
    [Header("SCREENS")]
    public List <GameObject> Panels = new List<GameObject>();
    /// <summary>
    /// Keyed by the tag of each instantiated panel. Add throws ArgumentException if two prefabs
    /// share a tag. Unity does not serialize a Dictionary, so this is filled only at runtime.
    /// </summary>
    public Dictionary<string, GameObject> PanelsRerefences = new Dictionary<string, GameObject>();
    /// <summary>
    /// Set only for the tags listed in ActivatePanel. Showing HUD, DeactivatePanel and OnBackButton
    /// leave it unchanged.
    /// </summary>
    private string currentActivePanel;
    [Header("LOOSE SCREEN SETTINGS")]
    public float LooseScreenDelayTime = 2f;
    /// <summary>
    /// Reset to zero in IntiliazeScreens and OnReset, and incremented once per positive OnScore.
    /// </summary>
    public int scoreCount;
    /// <summary>
    /// Incremented with scoreCount and passed to HUD.FillBar.
    /// </summary>
    public int missionCount;
    private Text scoreText;
    /// <summary>
    /// Recomputed on each positive score. It is false only when scoreCount equals one of the
    /// distance milestones, which arms a single distance-mission check.
    /// </summary>
    bool isCalled;
    /// <summary>
    /// Player velocity saved by EnableTutorial and restored by DisableTutorial.
    /// </summary>
    private Vector3 savedVel;

    /// <summary>
    /// Static events, so handlers stay subscribed across instances; each one is raised only after a
    /// null check.
    /// </summary>
    public static event GameStartAction OnStartClicked;
    public static event GameResetAction OnResetClicked;
    public static event GameContinueAction OnContinueGame;


    void Start()
    {
        // Keeps this object alive across scene loads, including the "Main" load in
        // LoadYourAsyncScene.
        DontDestroyOnLoad(this);
        ReferenceManager.instance.uiManager = this;
        // Asks Unity Remote Settings for fresh values. The response arrives through the
        // OnRemoteSettings subscription made in OnEnable.
        RemoteSettings.ForceUpdate();
        // Invoke looks the method up by its string name, so renaming IntiliazeScreens without
        // updating this string stops the UI from ever being built.
        Invoke("IntiliazeScreens", 1.0f);
    }
      void OnEnable()
    {
        // Subscribing here and unsubscribing in OnDisable stops the static event from calling a
        // disabled instance.
        RemoteSettingManager.OnRemoteSettings += GotRemoteSettings;
    }
    void OnDisable()
    {
        RemoteSettingManager.OnRemoteSettings -= GotRemoteSettings;

    }
    void IntiliazeScreens()
    {
        Init();
        scoreCount = 0;
    }




    void Init()
    {
        // Each prefab is instantiated exactly once and starts hidden. Panels appear only through
        // ActivatePanel.
        foreach (GameObject panel in Panels)
        {
            
                var panelInstance = Instantiate(panel, UICanvas.transform);
            panelInstance.SetActive (false);
            PanelsRerefences.Add(panelInstance.tag, panelInstance);
        }

        // Needs panels tagged MainMenu and LooseScreen, and Missions for the next call. A missing
        // tag throws here and skips SetMainMenu, which leaves the splash visible.
        rewardMainMenu = PanelsRerefences["MainMenu"].GetComponent<MainMenu>().dailyRewardMainMenu;
        rewardLooseScreen = PanelsRerefences["LooseScreen"].GetComponent<LooseScreen>().dailyRewardLooseScreen;
        CheckIfAnyHeadsUnlock();
        // Delayed so the main menu replaces the splash half a second after the panels exist.
        Invoke ("SetMainMenu",0.5f);
        
    }
    void SetMainMenu()
    {
        ActivatePanel("MainMenu");
        splash.SetActive(false);
    }
    void GotRemoteSettings()
    {
         if (hasShownAd)
        {
            return;
        }
         hasShownAd = true;
        print("HH: Inside UIManager"+ReferenceManager.instance.remoteSettingsManager.HasRecievedRemoteSettings);
        Invoke("CheckIfCrossPromoAvailable", 1.0f);
    }
    void CheckIfCrossPromoAvailable()
    {
        // Cross promo needs all of these: the first value of the first remote setting equals
        // "True" exactly, with case sensitivity; the launch counter is above the ad threshold; ads
        // are not removed; AppAvailabilityCheck returns false; and a connection exists. The Play
        // button stays disabled during the two-second wait before the panel spawns.
        if ((ReferenceManager.instance.remoteSettingsManager._RemoteSettings[0].value[0].Equals("True")) && PreferenceManager.CurrentGameLaunch > Constants.RequiredLaunchesForAds
             && PreferenceManager.AdsRemoved == 0 && !AppAvailabilityCheck.CheckIfAppIsAvailable() && GameManager.instance.IsConnectionAvailable())
        {
            PanelsRerefences["MainMenu"].GetComponent<MainMenu>().PlayButton.interactable = false;
            Invoke("spawnCrossAdPanel", 2.0f);
        }
        else
        {
            PanelsRerefences["MainMenu"].GetComponent<MainMenu>().PlayButton.interactable = true;
        }
    }
    public void spawnCrossAdPanel()
    {
        // While the player-of-day replacement is active, the panel is not shown. A flag is set on
        // that script instead, and the Play button is not re-enabled on this branch.
        if (ReferenceManager.instance.uiManager.PanelsRerefences["MainMenu"].GetComponent<MainMenu>().playerOfDayUiScript.isMeBeingReplacedActive)
        {
            ReferenceManager.instance.uiManager.PanelsRerefences["MainMenu"].GetComponent<MainMenu>().playerOfDayUiScript.ShowCallCrossPromo = true;
        }
        else
        {
            if (ReferenceManager.instance.uiManager.PanelsRerefences["MainMenu"].gameObject.activeInHierarchy)
            {
                // Creates a new full-screen ad panel each time and keeps no reference to it.
                Instantiate(AdPanelFull, UICanvas.transform);
                ReferenceManager.instance.uiManager.PanelsRerefences["MainMenu"].GetComponent<MainMenu>().ShowSmallCrossPromo();
            }
            else
            {
                // Re-enables Play, which CheckIfCrossPromoAvailable disabled, when the main menu
                // is no longer visible.
                PanelsRerefences["MainMenu"].GetComponent<MainMenu>().PlayButton.interactable = true;
            }

            PanelsRerefences["MainMenu"].GetComponent<MainMenu>().SetHighScoreText();
        }
    }
    void CheckIfAnyHeadsUnlock()
    {
        // Registers one listener on the Missions panel. true means a head was unlocked and false
        // means a body was unlocked.
        MissionsScript missions = ReferenceManager.instance.uiManager.PanelsRerefences["Missions"].GetComponent<MissionsScript>();
        missions.OnItem.AddListener(delegate (bool ishead)
        {
            if (ishead)
            {

                Debug.Log("heads" + PreferenceManager.GetUnlockedHeads + "bodies" + PreferenceManager.GetUnlockedBodies);
                // The count goes up before the mission checks, so they see the new total. With two
                // heads unlocked and the current mission UnlockThreeHeads, it becomes three and
                // CheckUnlockHeadsStatus(3, ...) runs.
                PreferenceManager.GetUnlockedHeads += 1;
                Debug.Log("heads" + PreferenceManager.GetUnlockedHeads + "bodies" + PreferenceManager.GetUnlockedBodies);
                if (PreferenceManager.GetCurrentMission == Constants.UnlockThreeHeads)
                {
                    Debug.Log("mission");
                    missions.CheckUnlockHeadsStatus(3, Constants.UnlockThreeHeads);
                }

                if (PreferenceManager.GetCurrentMission == Constants.UnlockNineHeads)
                {
                    missions.CheckUnlockHeadsStatus(9, Constants.UnlockNineHeads);
                }

                if (PreferenceManager.GetCurrentMission == Constants.UnlockEighteenHeads)
                {
                    missions.CheckUnlockHeadsStatus(18, Constants.UnlockEighteenHeads);
                }

            }
            else
            {
                PreferenceManager.GetUnlockedBodies += 1;

                if (PreferenceManager.GetCurrentMission == Constants.UnlockThreeBodies)
                {
                    missions.CheckUnlockBodiesStatus(3, Constants.UnlockThreeBodies);
                }

                if (PreferenceManager.GetCurrentMission == Constants.UnlockSixBodies)
                {
                    missions.CheckUnlockBodiesStatus(6, Constants.UnlockSixBodies);
                }

                if (PreferenceManager.GetCurrentMission == Constants.UnlockNineBodies)
                {
                    missions.CheckUnlockBodiesStatus(9, Constants.UnlockNineBodies);
                }
            }
        });
    }
    /// <summary>
    /// true adds one point. false ends the run: it hides HUD, updates stats, grants fireballs,
    /// schedules the lose screen and submits the weekly score.
    /// </summary>
    public void OnScore(bool isPositive)
    {
        if (isPositive)
        {
            scoreCount++;
            missionCount++;
            PanelsRerefences["HUD"].GetComponent<HUD>().SetScore(scoreCount);
            // Distance missions are never checked while the HeadStart perk is current.
            if (PreferenceManager.GetCurrentPerk != Constants.HeadStart)
            {
                // Any milestone arms the check for whichever reach mission is current. If
                // scoreCount reaches HundredMeter while the mission is ReachFiftyMeter,
                // ReachDistanceStatus still runs with scoreCount and the FiftyMeter target.
                if (scoreCount == Constants.FiftyMeter || scoreCount == Constants.HundredMeter || scoreCount == Constants.TwoHundredMeter
                    || scoreCount == Constants.ThreeHundredMeter || scoreCount == Constants.SixHundredMeter || scoreCount == Constants.ThousandMeter)
                {
                    isCalled = false;
                }
                else
                {
                    isCalled = true;
                }
                MissionsScript missions = ReferenceManager.instance.uiManager.PanelsRerefences["Missions"].GetComponent<MissionsScript>();
                if (PreferenceManager.GetCurrentMission == Constants.ReachFiftyMeter && isCalled == false)
                {
                    missions.ReachDistanceStatus(scoreCount, Constants.FiftyMeter, Constants.ReachFiftyMeter);
                    isCalled = true;
                }
                else if (PreferenceManager.GetCurrentMission == Constants.ReachHundredMeter && isCalled == false)
                {
                    missions.ReachDistanceStatus(scoreCount, Constants.HundredMeter, Constants.ReachHundredMeter);
                    isCalled = true;
                }
                else if (PreferenceManager.GetCurrentMission == Constants.ReachTwoHundredMeter && isCalled == false)
                {
                    missions.ReachDistanceStatus(scoreCount, Constants.TwoHundredMeter, Constants.ReachTwoHundredMeter);
                    isCalled = true;
                }
                else if (PreferenceManager.GetCurrentMission == Constants.ReachThreeHundredMeter && isCalled == false)
                {
                    missions.ReachDistanceStatus(scoreCount, Constants.ThreeHundredMeter, Constants.ReachThreeHundredMeter);
                    isCalled = true;
                }
                else if (PreferenceManager.GetCurrentMission == Constants.ReachSixHundredMeter && isCalled == false)
                {
                    missions.ReachDistanceStatus(scoreCount, Constants.SixHundredMeter, Constants.ReachSixHundredMeter);
                    isCalled = true;
                }
                else if (PreferenceManager.GetCurrentMission == Constants.ReachThousandMeter && isCalled == false)
                {
                    missions.ReachDistanceStatus(scoreCount, Constants.ThousandMeter, Constants.ReachThousandMeter);
                    isCalled = true;
                }
            }
            // HUD bar and lose-screen score update on every point, whether or not a mission was
            // checked.
            PanelsRerefences["HUD"].GetComponent<HUD>().FillBar(missionCount);
            PanelsRerefences["LooseScreen"].GetComponent<LooseScreen>().SetScore(scoreCount);
        }
        else
        {
            DeactivatePanel("HUD");            
            PreferenceManager.GetGamesPlayed += 1;
            // Strictly greater, so tying the best score does not resubmit the all-time leaderboard
            // value.
            if (scoreCount > PreferenceManager.GetScore)
            {
                PreferenceManager.GetScore = scoreCount;
                ReferenceManager.instance.loginManager.SetScoreOnPlayFabAllTime(PreferenceManager.GetScore);
            }
           
            CheckMissions();
                
            // FireRuby grants 2 fireballs and FireRubyX grants 4, both through GameManager
            // followed by ResetPerks. Any other perk state adds 1 directly to the stored total.
            // Each branch writes the matching label.
            if (PreferenceManager.GetPerksState == Constants.FireRuby)
            {
                ReferenceManager.instance.
                    uiManager.PanelsRerefences["LooseScreen"].GetComponent<LooseScreen>().fireballCounter.text = "+2";
                GameManager.instance.MoreFireballs(2);
                GameManager.instance.ResetPerks();
            }
            else if (PreferenceManager.GetPerksState == Constants.FireRubyX)
            {
                ReferenceManager.instance.
                   uiManager.PanelsRerefences["LooseScreen"].GetComponent<LooseScreen>().fireballCounter.text = "+4";
                GameManager.instance.MoreFireballs(4);
                GameManager.instance.ResetPerks();
            }
            else
            {
                PreferenceManager.GetTotalFireballs += 1;
                ReferenceManager.instance.uiManager.PanelsRerefences["LooseScreen"].GetComponent<LooseScreen>().fireballCounter.text = "+1";
            }
            Invoke("ShowLooseScreen", LooseScreenDelayTime);

            // The weekly submission takes this run's score every time, unlike the all-time one,
            // which is sent only on a new best.
            ReferenceManager.instance.loginManager.SetScoreOnPlayFabWeekly(scoreCount);
           
           
        }
    }
    /// <summary>
    /// Runs once per finished run. Coin missions pass their target count. The play-count missions
    /// increment GetGamePlayedCount only while one of them is the current mission, so runs played
    /// under other missions do not count toward them.
    /// </summary>
    void CheckMissions()
    {
        MissionsScript missions = ReferenceManager.instance.uiManager.PanelsRerefences["Missions"].GetComponent<MissionsScript>();

        if (PreferenceManager.GetCurrentMission == Constants.CollectTenCoins)
        {
            missions.CollectCoinsStatus(10, Constants.CollectTenCoins);
        }

        if (PreferenceManager.GetCurrentMission == Constants.CollectTwentyCoins)
        {
            missions.CollectCoinsStatus(20, Constants.CollectTwentyCoins);
        }

        if (PreferenceManager.GetCurrentMission == Constants.CollectFourtyCoins)
        {
            missions.CollectCoinsStatus(40, Constants.CollectFourtyCoins);
        }

        if (PreferenceManager.GetCurrentMission == Constants.CollectSixtyCoins)
        {
            missions.CollectCoinsStatus(60, Constants.CollectSixtyCoins);
        }

        if (PreferenceManager.GetCurrentMission == Constants.CollectHundredCoins)
        {
            missions.CollectCoinsStatus(100, Constants.CollectHundredCoins);
        }

        if (PreferenceManager.GetCurrentMission == Constants.CollectOneFiftyCoins)
        {
            missions.CollectCoinsStatus(150, Constants.CollectOneFiftyCoins);
        }

        if (PreferenceManager.GetCurrentMission == Constants.PlayFiveTimes)
        {
            PreferenceManager.GetGamePlayedCount += 1;
            missions.PlayTimesStatus(5, Constants.PlayFiveTimes);
        }

        if (PreferenceManager.GetCurrentMission == Constants.PlayFifteenTimes)
        {
            PreferenceManager.GetGamePlayedCount += 1;
            missions.PlayTimesStatus(15, Constants.PlayFifteenTimes);
        }

        if (PreferenceManager.GetCurrentMission == Constants.PlayFiftyTimes)
        {
            PreferenceManager.GetGamePlayedCount += 1;
            missions.PlayTimesStatus(50, Constants.PlayFiftyTimes);
        }

        if (PreferenceManager.GetCurrentMission == Constants.PlayOneFiftyTimes)
        {
            PreferenceManager.GetGamePlayedCount += 1;
            missions.PlayTimesStatus(150, Constants.PlayOneFiftyTimes);
        }

        if (PreferenceManager.GetCurrentMission == Constants.PlayTwoFiftyTimes)
        {
            PreferenceManager.GetGamePlayedCount += 1;
            missions.PlayTimesStatus(250, Constants.PlayTwoFiftyTimes);
        }

        if (PreferenceManager.GetCurrentMission == Constants.PlayFiveHundredTimes)
        {
            PreferenceManager.GetGamePlayedCount += 1;
            missions.PlayTimesStatus(500, Constants.PlayFiveHundredTimes);
        }
    }
    public void InvokeGemCallBack()
    {
        // Defers GetGemCallback by 0.1 seconds; it passes 0 to AddToCurrency.
        Invoke("GetGemCallback", 0.1f);
    }
    public void GetGemCallback()
    {
        ReferenceManager.instance.currencyManager.AddToCurrency(0);
    }
    public void OnEarnGem(int gem)
    {
        PanelsRerefences["HUD"].GetComponent<HUD>().UpdateGemsText(gem);
    }
    /// <summary>
    /// CurrentGameLaunch is incremented here, so it advances once per lose screen. The continue
    /// offer appears at most once per run, only after enough session play time; StartGame clears
    /// hasUsedContinue. Otherwise an ad may show, and the replay screen always follows.
    /// </summary>
    void ShowLooseScreen()
    {
        ActivatePanel("LooseScreen");
        PreferenceManager.CurrentGameLaunch++;
        GameManager.AdOneMoreTurnPlayed();
        // The continue branch skips ads entirely, so a run that offers a continue never shows a
        // forced ad here.
        if (GameManager.instance.GamePlayTimeForCurrentSession > Constants.TimeRequiredForContinue && !GameManager.instance.hasUsedContinue)
        {
            GameManager.instance.hasUsedContinue = true;
            PanelsRerefences["LooseScreen"].GetComponent<LooseScreen>().ActivateContinueScreen();
        }
        else
        {
            // Passes when currentTurnCount() is a multiple of TurnsForAdsShow. With a value of 3,
            // turns 3, 6 and 9 would qualify, provided ads are not removed and the launch
            // threshold has been passed.
            if (GameManager.currentTurnCount() % Constants.TurnsForAdsShow == 0 && PreferenceManager.AdsRemoved == 0 &&
                PreferenceManager.CurrentGameLaunch > Constants.RequiredLaunchesForAds)
            {
               
                SelectAdType();


            }
            PanelsRerefences["LooseScreen"].GetComponent<LooseScreen>().ActivateReplayScreen();
        }
    }
    /// <summary>
    /// Only reads the adManager flags. If the last ad was not a video, a video is shown. If it was
    /// a video, a static interstitial is shown when the last ad was also cross promo; otherwise a
    /// native ad is shown.
    /// </summary>
    void SelectAdType()
    {
        Debug.Log("Showing forced ad");
        if (ReferenceManager.instance.adManager.lastWasVideo)
        {
            if (ReferenceManager.instance.adManager.lastWasCrossPromo)
            {
                ReferenceManager.instance.adManager.ShowStaticInterstitial(Constants.AdStaticPlacementIndex);
            }
            else
            {
                print("HH: Cross Promo Ad");
                ReferenceManager.instance.adManager.ShowNativeAd(ReferenceManager.instance.adManager.NativeAdPlacement);
            }
        }
        else if (ReferenceManager.instance.adManager.lastWasVideo == false)
        {
             
                print("HH: Video Ad");
                ReferenceManager.instance.adManager.ShowVideoInterstitial(Constants.AdVideoPlacementIndex);
        }
    }



    /// <summary>
    /// Shows the panel without hiding any other. An unknown tag throws KeyNotFoundException.
    /// </summary>
    public void ActivatePanel(string panelTag)
    {
        PanelsRerefences[panelTag].SetActive(true);
        if (panelTag == "MainMenu") { currentActivePanel = "MainMenu"; }
        else if (panelTag == "LooseScreen") { currentActivePanel = "LooseScreen"; }
        else if (panelTag == "Missions") { currentActivePanel = "Missions"; }
        else if (panelTag == "Settings") { currentActivePanel = "Settings"; }
        else if (panelTag == "Shop") { currentActivePanel = "Shop"; }
        else if (panelTag == "Store") { currentActivePanel = "Store"; }
        else if (panelTag == "Tutorial") { currentActivePanel = "Tutorial"; }
        else if (panelTag == "Reward") { currentActivePanel = "Reward"; }

    }
    public void DeactivatePanel(string panelTag)
    {
        PanelsRerefences[panelTag].SetActive(false);
    }
    /// <summary>
    /// SetActive does not change the dictionary, so hiding every entry while iterating is allowed.
    /// </summary>
    public void DeactivateAllPanel()
    {
        foreach(KeyValuePair<string, GameObject> panel in PanelsRerefences)
        {
            panel.Value.SetActive(false);
        }
    }
    /// <summary>
    /// Subscribers run before HUD is shown. Clearing hasUsedContinue here allows one continue offer
    /// per run. Heads 5 and 8 get EmaraMusic and all others get the gameplay track. The banner is
    /// hidden for play.
    /// </summary>
    public void StartGame()
    {
        if (OnStartClicked != null)
        {
            OnStartClicked();
        }
        GameManager.instance.hasUsedContinue = false;
        ActivatePanel("HUD");
        PanelsRerefences["HUD"].GetComponent<HUD>().goTextScript.TweenInGoText("GO!");
        if (GameManager.instance.ShouldPlayGamePlayMusic)
        {

            if (PreferenceManager.GetCurrentHead == 5 || PreferenceManager.GetCurrentHead == 8)
            {
                ReferenceManager.instance.audioHandler.PlayMusic(ReferenceManager.instance.audioHandler.EmaraMusic);
            }
            else
            {
                ReferenceManager.instance.audioHandler.PlayMusic(ReferenceManager.instance.audioHandler.BgGamePlayMusic);
            }

        }
        else
        {
            ReferenceManager.instance.audioHandler.StopSound();
        }
        ReferenceManager.instance.adManager.HideBanner();
    }
    public void InvokeTutorial()
    {
        EnableTutorial();
    }
    /// <summary>
    /// Freezes the player: stops running, pauses the animator, saves the velocity and then zeroes
    /// it. Call it alternately with DisableTutorial; a second call first would save the zeroed
    /// velocity.
    /// </summary>
    public void EnableTutorial()
    {
        ActivatePanel("Tutorial");
        ReferenceManager.instance.playerScript.canRun = false;
        ReferenceManager.instance.playerScript.animator.enabled = false;
        savedVel = ReferenceManager.instance.playerScript.GetComponent<Rigidbody>().velocity;
        ReferenceManager.instance.playerScript.GetComponent<Rigidbody>().velocity = Vector3.zero;
    }
    public void DisableTutorial()
    {
        DeactivatePanel("Tutorial");
        // isTutorialActive is cleared here but never set by this class.
        GameManager.instance.isTutorialActive = false;
        ReferenceManager.instance.playerScript.canRun = true;
        ReferenceManager.instance.playerScript.animator.enabled = true;
        ReferenceManager.instance.playerScript.GetComponent<Rigidbody>().velocity = savedVel;
    }
    /// <summary>
    /// Hides the given object only; currentActivePanel is not updated.
    /// </summary>
    public void OnBackButton(GameObject PanelToDeactivate)
    {
        PanelToDeactivate.SetActive(false);
    }
    /// <summary>
    /// Uses the same music choice as StartGame but leaves hasUsedContinue set, so the next loss in
    /// this run goes to the ad or replay path.
    /// </summary>
    public void ContinueGame()
    {
        if (OnContinueGame !=null)
        {
            OnContinueGame();
        }
        if (GameManager.instance.ShouldPlayGamePlayMusic)
        {
            if (PreferenceManager.GetCurrentHead == 5 || PreferenceManager.GetCurrentHead == 8)
            {
                ReferenceManager.instance.audioHandler.PlayMusic(ReferenceManager.instance.audioHandler.EmaraMusic);
            }
            else
            {
                ReferenceManager.instance.audioHandler.PlayMusic(ReferenceManager.instance.audioHandler.BgGamePlayMusic);
            }
        }
        else
        {
            ReferenceManager.instance.audioHandler.StopSound();
        }
        ActivatePanel("HUD");
    }
    /// <summary>
    /// Reset subscribers run after the menu switch. When isPlayAgain is set, the main menu's play
    /// handler runs instead of showing the menu.
    /// </summary>
    public void OnReset()
    {
        scoreCount = 0;
        DeactivateAllPanel();
        if (!GameManager.isPlayAgain)
        {
            ActivatePanel("MainMenu");
        }
        else
        {
            PanelsRerefences["MainMenu"].GetComponent<MainMenu>().OnPlayButton();
        }
        if (OnResetClicked != null)
        {
            OnResetClicked();
        }
    }

    /// <summary>
    /// Yields each frame until "Main" has loaded, then resets panels like OnReset. Unlike OnReset,
    /// it raises the reset event first and leaves scoreCount unchanged.
    /// </summary>
    IEnumerator LoadYourAsyncScene()
    {
        AsyncOperation asyncLoad = SceneManager.LoadSceneAsync("Main");

        while (!asyncLoad.isDone)
        {

            yield return null;
        }
        if (OnResetClicked != null)
        {
            OnResetClicked();
        }
        DeactivateAllPanel();
        if (!GameManager.isPlayAgain)
        {
            ActivatePanel("MainMenu");
        }
        else
        {
            PanelsRerefences["MainMenu"].GetComponent<MainMenu>().OnPlayButton();
        }
    }

    /// <summary>
    /// Null until ActivatePanel has been called with one of its listed tags.
    /// </summary>
    public string CurrentActivePanel()
    {
        return currentActivePanel;
    }
    /// <summary>
    /// Makes the native ad container visible and returns its Image for the caller to fill.
    /// </summary>
    public Image GetNativeAdImage()
    {
        PanelsRerefences["LooseScreen"].GetComponent<LooseScreen>().NativeAdParent.gameObject.SetActive(true);
        return PanelsRerefences["LooseScreen"].GetComponent<LooseScreen>().NativeAdImage;
    }
    /// <summary>
    /// Hides the native ad, clears its sprite so a stale image is not shown next time, and restores
    /// the banner.
    /// </summary>
    public void OnNativeAdClicked()
    {
        PanelsRerefences["LooseScreen"].GetComponent<LooseScreen>().NativeAdParent.gameObject.SetActive(false);
        PanelsRerefences["LooseScreen"].GetComponent<LooseScreen>().NativeAdImage.sprite = null;

        ReferenceManager.instance.adManager.ShowBanner();
    }
    public void OnLeaderBoard()
    {
        if (GameManager.instance.IsConnectionAvailable())
        {
            // Only when a connection exists; each call adds a new leaderboard instance.
            Instantiate(LeaderBoardPanel, UICanvas.transform);
        }
    }
    public delegate void GameStartAction();
    public delegate void GameResetAction();
    public delegate void GameContinueAction();
}
