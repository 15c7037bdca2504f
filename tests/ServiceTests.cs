/*
 * Checks services through their logged effects: the banner and rewarded ads, the ad demo,
 * cross-promotion driven by a config file, PlayFab score posting and the top player shown on the
 * menu, GameAnalytics design events, right-to-left text and session prompts. Remote builds the
 * config file that Launch takes as its second argument, and several tests switch PlayerLoop.Online
 * to take the network away partway through. Most assertions search the accumulated Output log, so
 * a step only has to come after the line it needs has been logged.
 */
using System;
using System.Collections.Generic;
using System.IO;
using PlayFab;
using PlayFab.ClientModels;
using Tapdaq;
using UnityEngine;
using Xunit;

/// <summary>Ads, cross-promo, leaderboard, analytics, right-to-left text and prompts.</summary>
public class ServiceTests : GameTest
{
    /// <summary>
    /// Writes cross-promo key=value lines to a temp file and returns its path; passing Null as
    /// videos gives a config with no usable video.
    /// </summary>
    static string Remote(string videos = "https://example.com/promo.mp4")
    {
        var file = Path.GetTempFileName();
        File.WriteAllText(file, "CrossPromoEnabled=True\nCrossPromoVideos=" + videos + "\nCrossPromoLinks=https://play.google.com/store/apps/details?id=com.example.promo\n");
        return file;
    }

    static MainMenu Menu { get { return Panel<MainMenu>("MainMenu"); } }

    /// <summary>
    /// LastIndexOf gives -1 when a line is absent, so the indicator counts as shown only when an on
    /// line comes after the last off line.
    /// </summary>
    bool LoadingShown { get { var log = Output.ToString(); return log.LastIndexOf("activity indicator on") > log.LastIndexOf("activity indicator off"); } }

    static void DieAndGoBack()
    {
        StartRun();
        RunIntoObstacle();
        Host.Wait(2.5f);
        Click("LooseScreen", "OnBackButton");
        Host.Wait(0.5f);
    }

    [Fact]
    public void BannerOnMenuAndLoseScreenHiddenInRun()
    {
        Launch(() => PreferenceManager.GetTutorialState = 0);
        // The banner shows on the menu, hides once a run starts and returns with the lose screen.
        Assert.True(AdManager.IsBannerShowing);
        StartRun();
        Assert.False(AdManager.IsBannerShowing);
        RunIntoObstacle();
        Host.Wait(2.5f);
        Assert.True(Panel("LooseScreen").activeSelf);
        Assert.True(AdManager.IsBannerShowing);
    }

    [Fact]
    public void NoRewardedAdOfflineGivesNoAdsPopupAndNoReward()
    {
        // Going offline before start means no rewarded ad loads, so the store's ad button shows
        // the no-ads popup and pays nothing.
        Launch(() => PlayerLoop.Online = false);
        Click("MainMenu", "OnCoinsIcon");
        Click("Store", "OnWatchAdForCoins");
        Host.Wait(1f);
        Assert.Contains("[MNPopup] No Ads", Output.ToString());
        Assert.Equal(0, PreferenceManager.GetCurrency);
        Assert.False(AdManager.IsBannerShowing);
    }

    [Fact]
    public void AdDemoButtonsShowTheirOwnAdType()
    {
        Launch();
        // The wait lets the demo's placements load, so none of the buttons reports Not Ready.
        Host.Wait(4.5f);
        Click("AdDemo", "showInterstitial");
        Click("AdDemo", "showStaticInterstitial");
        Click("AdDemo", "ShowRewardedVideo");
        Click("AdDemo", "OnRewardedVideo");
        var log = Output.ToString();
        Assert.Contains("showing video 'video_interstitial'", log);
        Assert.Contains("showing interstitial 'static_interstitial'", log);
        Assert.Contains("showing rewarded video 'rewarded_video'", log);
        Assert.DoesNotContain("Not Ready", log);
        Assert.True(Host.Find("AdDemo").GetComponent<AdDemo>().rewardPanel.activeSelf);
    }

    [Fact]
    public void CrossPromoShowsVideoOpensStoreAndGivesBackPlay()
    {
        // On the fourth launch with cross-promo enabled the promo video shows about 1.5 s in, with
        // Play switched off until the promo goes.
        Launch(() => PreferenceManager.CurrentGameLaunch = 4, Remote());
        Host.Wait(1.5f);
        var promo = Host.Find("CrossPromo");
        Assert.Equal("PlayButton is switched off", Host.Click("MainMenu", "OnPlayButton"));
        Assert.Equal("https://example.com/promo.mp4", promo.GetComponent<UnityEngine.Video.VideoPlayer>().url);
        Assert.NotNull(promo.GetComponent<PlayAd>().video.texture);
        Click("CrossPromo", "OnPromoClicked");
        Assert.Contains("[Device] open URL: market://details?id=com.example.promo", Output.ToString());
        // Clicking the promo opens its store link, removes the promo and gives back Play and the
        // banner.
        Assert.Null(Host.Find("CrossPromo"));
        Assert.True(Menu.PlayButton.interactable);
        Assert.True(AdManager.IsBannerShowing);

        // The network drops while the video loads: the loading ends, and the promo still closes.
        Launch(() => PreferenceManager.CurrentGameLaunch = 4, Remote());
        // Steps at most 150 frames until the promo object exists, so the network drops while its
        // video loads.
        for (int frame = 0; frame < 150 && Host.Find("CrossPromo") == null; frame++) PlayerLoop.Step(Host.FrameSeconds);
        PlayerLoop.Online = false;
        Host.Wait(1f);
        Assert.False(LoadingShown);
        Assert.Null(Host.Find("CrossPromo").GetComponent<PlayAd>().video.texture);
        // onClose(true) must still restore Play though no texture arrived.
        Click("CrossPromo", "onClose", "true");
        Assert.True(Menu.PlayButton.interactable);
    }

    [Fact]
    public void NoCrossPromoUntilFourthLaunchAndNoneWithoutVideo()
    {
        Launch(() => PreferenceManager.CurrentGameLaunch = 3, Remote());
        Host.Wait(3f);
        Assert.Null(Host.Find("CrossPromo"));
        Assert.True(Menu.PlayButton.interactable);
        // The launch counter goes up at start, so 3 becomes 4 while still showing no promo.
        Assert.Equal(4, PreferenceManager.CurrentGameLaunch);

        Launch(() => PreferenceManager.CurrentGameLaunch = 4, Remote("Null"));
        Host.Wait(3f);
        Assert.Null(Host.Find("CrossPromo"));
        Assert.True(Menu.PlayButton.interactable);
        // No loading indicator is left on when there is no video.
        Assert.False(LoadingShown);
    }

    [Fact]
    public void ScoresPostedAndTopPlayerShownOnMenuLeaderboardOnlyOnline()
    {
        Launch(() => PreferenceManager.GetTutorialState = 0);
        DieAndGoBack();
        int score = PreferenceManager.GetScore;
        Assert.Contains("PlayFab: AllTimeHighScore " + score + " posted", Output.ToString());
        Assert.Contains("PlayFab: WeeklyHighScore " + score + " posted", Output.ToString());
        // With no rival, this player's posted score makes them top player: the top-player row
        // shows their score and the normal row is hidden.
        Assert.True(GameManager.instance.isMeATopPlayer);
        Assert.True(Menu.listForPlayerOfTheDay[0].activeSelf);
        Assert.False(Menu.listForNormalPlayer[0].activeSelf);
        Assert.Equal(score.ToString(), Menu.playerOfDayUiScript.PlayerScore.text);

        PlayerLoop.Online = false;
        // The leaderboard opens only while online.
        Click("MainMenu", "OnLeaderboardButton");
        Assert.Null(Host.Find("LeaderBoard"));
        PlayerLoop.Online = true;
        Click("MainMenu", "OnLeaderboardButton");
        Assert.NotNull(Host.Find("LeaderBoard"));
    }

    // A rival with a higher weekly score; this player was the last top player shown; best 300m.
    static void Rival()
    {
        PreferenceManager.GetTutorialState = 0;
        PreferenceManager.GetScore = 300;
        PreferenceManager.GetPlayerName = "Me";
        // The device login runs first so its id is saved as the last top player; the rival login
        // follows, so the 500 weekly score is posted under the rival's session.
        PlayFabClientAPI.LoginWithCustomID(new LoginWithCustomIDRequest { CustomId = SystemInfo.deviceUniqueIdentifier, CreateAccount = true },
            r => PreferenceManager.GetLastTopPlayer = r.PlayFabId, null);
        PlayFabClientAPI.LoginWithCustomID(new LoginWithCustomIDRequest { CustomId = "rival", CreateAccount = true }, null, null);
        PlayFabClientAPI.UpdatePlayerStatistics(new UpdatePlayerStatisticsRequest
        {
            Statistics = new List<StatisticUpdate> { new StatisticUpdate { StatisticName = "WeeklyHighScore", Value = 500 } }
        }, null, null);
    }

    [Fact]
    public void DethronedAnimationThenTheNewTopPlayerThenTheWaitingCrossPromo()
    {
        // The menu first shows the stored last top player, Me, with the best score of 300.
        Launch(() => { Rival(); PreferenceManager.CurrentGameLaunch = 4; }, Remote());
        Host.Wait(0.5f);
        var pod = Menu.playerOfDayUiScript;
        Assert.Equal("Me", pod.playerName.text);
        Assert.Equal("300", pod.PlayerScore.text);
        Assert.True(Menu.listForNormalPlayer[0].activeSelf);
        // The cross-promo waits while the dethroning plays.
        Host.Wait(1.5f);
        Assert.Null(Host.Find("CrossPromo"));
        Host.Wait(1.6f);
        // By 3.6 s the rival's 500 is shown and the last top player id no longer matches this
        // player.
        Assert.Equal("500", pod.PlayerScore.text);
        Assert.NotEqual(GameManager.instance.myPlayFabId, PreferenceManager.GetLastTopPlayer);
        Host.Wait(2.5f);
        // The promo comes only after the animation.
        Assert.NotNull(Host.Find("CrossPromo"));
    }

    [Fact]
    public void TopPlayerFetchedWhileMenuHiddenStillDethronesWhenMenuReturns()
    {
        // Rival runs as setup through Host.Start's third argument; after the 1.6 s wait the run
        // hides the menu, and the dethroning flag is set once the menu returns.
        Host.Start(null, null, Rival);
        Host.Wait(1.6f);
        DieAndGoBack();
        Assert.True(Menu.playerOfDayUiScript.isMeBeingReplacedActive);
        // The best score was not beaten: only the weekly score went up.
        Assert.DoesNotContain("AllTimeHighScore", Output.ToString());
        Assert.Contains("WeeklyHighScore", Output.ToString());
    }

    [Fact]
    public void DesignEventsForAdSettingsAndPromoActions()
    {
        Launch(() => PreferenceManager.CurrentGameLaunch = 4, Remote());
        Host.Wait(1.5f);
        Click("CrossPromo", "onClose", "true");
        Click("MainMenu", "OnSettingsButton");
        Click("Settings", "OnMoreGames");
        Click("Settings", "OnPrivacyPolicy");
        var log = Output.ToString();
        foreach (var e in new[] { "Tapdaq:StaticInterstitial:Load", "Tapdaq:CrossPromotion:Load", "Mainmenu:CP:Close",
            "PlayerSelectionMenu:Settings:MoreGames", "PlayerSelectionMenu:Settings:Privacy" })
            Assert.Contains("[GameAnalytics] design event: " + e + Environment.NewLine, log);
    }

    [Fact]
    public void RtlExamplePrintsFixedRawAndFixedText()
    {
        Launch();
        const string raw = "سلام بدون نیاز به تغییر متن!";
        // RtlFix must change the text, and the example prints the fixed, raw and fixed versions on
        // consecutive lines.
        var fixedText = RTL.Utils.UPersianUtils.RtlFix(raw);
        Assert.NotEqual(raw, fixedText);
        Assert.Contains(fixedText + Environment.NewLine + raw + Environment.NewLine + fixedText + Environment.NewLine, Output.ToString());
    }

    [Theory]
    [InlineData(3, "RemoveAds")]
    [InlineData(6, "BuyItemsHint")]
    public void MenuPromptAtItsSession(int sessionsBefore, string prompt)
    {
        // A launch adds two sessions, so 3 reaches 5 for RemoveAds and 6 reaches 8 for
        // BuyItemsHint.
        Launch(() => PreferenceManager.GetTotalSessions = sessionsBefore);
        Host.Wait(3f);
        Assert.NotNull(Host.Find(prompt));
    }

    [Fact]
    public void LoseScreenRemoveAdsPromptAtFifthSessionCountingReplays()
    {
        // Two stored sessions plus two at launch make 4, so the first lose screen shows no prompt;
        // PlayAgain adds one, reaching 5, and the second lose screen shows RemoveAds.
        Launch(() => { PreferenceManager.GetTotalSessions = 2; PreferenceManager.GetTutorialState = 0; });
        StartRun();
        RunIntoObstacle();
        Host.Wait(3.5f);
        Assert.False(Panel("RemoveAds").activeSelf);
        Click("LooseScreen", "PlayAgain");
        Host.Wait(4f);
        RunIntoObstacle();
        Host.Wait(3.5f);
        Assert.True(Panel("RemoveAds").activeSelf);
    }
}
