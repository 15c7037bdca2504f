/*
 * Drives the menu panels through the test host. Each test launches with seeded preferences, clicks
 * named methods on panels and then reads back stored preferences and UI text. Launch's optional
 * action sets preference values before the game starts, so coins, lives and fire rubies begin at
 * known numbers. Click takes an object name, a method name and sometimes an argument, and the
 * order of clicks matters, such as selecting a tile before buying it. Timed behaviour (ads
 * loading, countdowns, the lose screen) is reached with Host.Wait, and side effects such as opened
 * links are checked in the Output log.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

/// <summary>The menu: shop, store, settings, game stats, daily reward, fire ruby bar and the back button.</summary>
public class MenuTests : GameTest
{
    /// <summary>
    /// Reads straight from stored preferences, so each assert sees the value the game saved rather
    /// than a label.
    /// </summary>
    static int Coins { get { return PreferenceManager.GetCurrency; } }
    static int Lives { get { return PreferenceManager.GetTotalLifes; } }

    /// <summary>
    /// Ends a run on the first obstacle and waits 2.5 s, past the moment the lose screen appears,
    /// so callers can click it at once.
    /// </summary>
    static void DieToLoseScreen()
    {
        StartRun();
        RunIntoObstacle();
        Host.Wait(2.5f);
    }

    [Fact]
    public void ShopBuysDirectAndAtRandomEquipsOnSelectionAndCounts()
    {
        // Starts with 1800 coins: the direct buy of head tile 3 takes 1000, leaving 800, and the
        // later random buy takes those 800, leaving 0.
        Launch(() => PreferenceManager.GetCurrency = 1800);
        Click("MainMenu", "OnItemStoreButton");
        var shop = Panel<Shop>("Shop");
        // The counter reads unlocked over total for the page shown; heads start with 1 of 18
        // unlocked.
        Assert.Equal("1/18", shop.totalUnlockedItemsText.text);
        Click("HeadsPage1Tile3", "OnSelection");
        // NotEnoughCoins is the popup the short-of-coins case opens, as the next test checks; here
        // the buy goes through.
        Click("Shop", "OnDirectBuy", "NotEnoughCoins");
        Assert.Equal(3, PreferenceManager.GetCurrentHead);
        Assert.Equal(800, Coins);
        Assert.Equal("2/18", shop.totalUnlockedItemsText.text);

        // Snapping the scroller to index 2 switches to the bodies page, whose counter reads 1 of
        // 9.
        Click("ItemScroller", "SnapToThisIndex", "2");
        Assert.Equal("1/9", shop.totalUnlockedItemsText.text);
        Click("Shop", "OnBuyRandom", "NotEnoughCoins");
        Assert.Equal(0, Coins);
        Assert.Equal("2/9", shop.totalUnlockedItemsText.text);
        // A random buy equips what it unlocked, so the current body moves off 0 until tile 0 is
        // selected again.
        Assert.NotEqual(0, PreferenceManager.GetCurrentBodyMesh);
        Click("BodiesPageTile0", "OnSelection");
        Assert.Equal(0, PreferenceManager.GetCurrentBodyMesh);
        Click("Shop", "OnBackButton");
        Assert.False(shop.gameObject.activeSelf);
    }

    [Fact]
    public void ShopShortOfCoinsShowsNotEnoughAndTakesNothing()
    {
        // 700 is below both prices seen above (1000 direct, 800 random), so neither buy goes
        // through.
        Launch(() => PreferenceManager.GetCurrency = 700);
        Click("MainMenu", "OnItemStoreButton");
        Click("HeadsPage1Tile3", "OnSelection");
        foreach (var buy in new[] { "OnDirectBuy", "OnBuyRandom" })
        {
            Click("Shop", buy, "NotEnoughCoins");
            Assert.NotNull(Host.Find("NotEnoughCoins"));
            // Each popup is closed after its attempt so the second button's popup is found fresh,
            // not left over from the first.
            Click("NotEnoughCoins", "SetActive", "false");
        }
        // Nothing was charged, head 0 stays equipped and the count still shows only the starting
        // item.
        Assert.Equal(700, Coins);
        Assert.Equal(0, PreferenceManager.GetCurrentHead);
        Assert.Equal("1/18", Panel<Shop>("Shop").totalUnlockedItemsText.text);
    }

    [Fact]
    public void WatchToUnlockItemUnlocksOnTheThirdAd()
    {
        Launch();
        Host.Wait(6f); // the rewarded ad is the third placement loaded, 6 s after the ads start
        Click("MainMenu", "OnItemStoreButton");
        Click("HeadsPage1Tile8", "OnSelection");
        // AdsLeft counts the ads still needed: it starts at 3 and drops by one per watched ad.
        var adsLeft = Host.Find("AdsLeft").GetComponent<UnityEngine.UI.Text>();
        Assert.Equal("= 3", adsLeft.text);
        for (int i = 0; i < 3; i++)
        {
            Click("HeadsPage1", "WatchAdForShuriken");
            Host.Wait(0.5f);
            Assert.Equal("= " + (2 - i), adsLeft.text);
            // The head is equipped only after the third ad (i == 2); before that the current head
            // stays 0.
            Assert.Equal(i == 2 ? 8 : 0, PreferenceManager.GetCurrentHead);
        }
        Assert.Equal("2/18", Panel<Shop>("Shop").totalUnlockedItemsText.text);
    }

    [Fact]
    public void StoreSellsALifeForCoinsAndPaysCoinsForAnAd()
    {
        // With 700 coins a life costs 500, leaving 200, which is too little for a second life.
        Launch(() => PreferenceManager.GetCurrency = 700);
        // Waits for the rewarded ad to load, as in the shop ad test, so OnWatchAdForCoins can pay
        // out.
        Host.Wait(6f);
        Click("MainMenu", "OnCoinsIcon");
        var store = Panel<Store>("Store");
        Click("Store", "OnBuyLifeForCoinsButton");
        Assert.Equal(1, Lives);
        Assert.Equal(200, Coins);
        // HeartUI on the store shows the stored life count.
        Assert.Equal("1", store.GetComponent<HeartUI>().HeartText.text);
        Click("Store", "OnBuyLifeForCoinsButton");
        Assert.True(store.NotificationPanel.activeSelf);
        Assert.Equal("NOT ENOUGH COINS", store.PanelDisplayText.text);
        Assert.Equal(1, Lives);
        Assert.Equal(200, Coins);
        Click("Store", "OnCrossButton");

        Click("Store", "OnWatchAdForCoins");
        Host.Wait(0.5f);
        // The ad pays 200 coins, 200 + 200 = 400, and opens the reward screen showing that amount.
        Assert.Equal(400, Coins);
        Assert.True(Panel("Reward").activeSelf);
        Assert.Equal("+200", Panel<RewardScreen>("Reward").CoinsPlaceHolder.text);
        Click("Reward", "OnBackButton");
        Click("Store", "OnBackButton");
        Assert.False(store.gameObject.activeSelf);
    }

    [Fact]
    public void StoreProductIsDeclinedUnlessTheBillingApproves()
    {
        Launch();
        Click("MainMenu", "OnCoinsIcon");
        // Product index 3 is the five-lives product; the billing module declines purchases until
        // ApprovePurchases is set, so the first attempt only logs a failure.
        Click("Store", "OnIAP", "3");
        Host.Wait(0.1f);
        Assert.Equal(0, Lives);
        Assert.Contains("lives_5 failed: PaymentDeclined", Output.ToString());
        StandardPurchasingModule.ApprovePurchases = true;
        Click("Store", "OnIAP", "3");
        Host.Wait(0.1f);
        Assert.Equal(5, Lives);
        Assert.Contains("You have successfully bought 5 Lives", Output.ToString());
        // Restore is checked only through its logged result.
        Click("Store", "OnRestore");
        Host.Wait(0.1f);
        Assert.Contains("IAP restore finished: True", Output.ToString());
    }

    [Fact]
    public void SettingsTogglesAreStoredAndShownAndSoundDrivesTheMusic()
    {
        Launch();
        var music = ReferenceManager.instance.audioHandler.MusicAudioSource;
        Click("MainMenu", "OnSettingsButton");
        Click("Settings", "OnSoundButton");
        Click("Settings", "OnVibrateButton");
        Click("Settings", "OnTutorialButton");
        Assert.False(music.isPlaying);
        // Each toggle stores 0 when off, so with all three turned off their sum is 0.
        Assert.Equal(0, PreferenceManager.GetSoundState + PreferenceManager.GetVibrationState + PreferenceManager.GetTutorialState);
        Click("Settings", "OnBackButton");
        Click("MainMenu", "OnSettingsButton");
        // Reopening the panel rebuilds each toggle's label from the stored state, so all three
        // read OFF.
        Assert.Contains("SettingsPanel/VibrateImageBG=OFF, SettingsPanel/SoundImageBG=OFF, SettingsPanel/TutorialImageBG=OFF", Host.Screen());
        Click("Settings", "OnSoundButton");
        Assert.True(music.isPlaying);
        Assert.Contains("SoundImageBG=On", Host.Screen());

        Click("Settings", "OnMoreGames");
        Click("Settings", "OnPrivacyPolicy");
        Assert.Contains("open URL: https://play.google.com/store/apps/developer", Output.ToString());
        Assert.Contains("open URL: http://examplestudio.example/privacy-policy/", Output.ToString());
        Click("Settings", "OnCreditsButton");
        Assert.True(Panel("Credits").activeSelf);
        Click("Credits", "SetActive", "false");
        Assert.True(Panel("Settings").activeSelf);

        // A fresh launch with sound stored off must not start the menu music.
        Launch(() => PreferenceManager.GetSoundState = 0);
        Assert.False(ReferenceManager.instance.audioHandler.MusicAudioSource.isPlaying);
    }

    [Fact]
    public void EachSocialButtonPaysItsGemsOnceOnEitherPanel()
    {
        Launch();
        Click("MainMenu", "OnSettingsButton");
        foreach (var button in new[] { "OnFacebookButton", "OnInstagramButton", "OnRateButton" })
        {
            // Each button is pressed twice; the six presses pay 150 in all.
            Click("Settings", button);
            Click("Settings", button);
        }
        Host.Wait(0.2f);
        Assert.Equal(150, Coins);
        Assert.DoesNotContain("GemsText", Host.Screen());
        Click("Settings", "OnBackButton");
        Click("MainMenu", "OnGameStatsButton");
        Assert.DoesNotContain("GemsText", Host.Screen());
        // Facebook on the stats panel opens the same page again but pays nothing more, as the coin
        // check after it shows.
        Click("GameStats", "OnFacebookButton");
        Host.Wait(0.2f);
        Assert.Equal(150, Coins);
        // Split length minus one counts occurrences: two Facebook presses on settings plus one on
        // stats make 3, and two rate presses make 2 store links.
        Assert.Equal(3, Output.ToString().Split("open URL: https://www.facebook.com/examplestudio/").Length - 1);
        Assert.Equal(2, Output.ToString().Split("open URL: market://details?id=" + Constants.PackageName).Length - 1);
    }

    [Fact]
    public void GameStatsShowTimeCoinsAndDeaths()
    {
        // Claiming the daily reward first gives 200 coins, so the collected-coins stat has a known
        // value, and the run then adds one death.
        Launch(() => PreferenceManager.GetTutorialState = 0);
        Click("DailyReward", "ClaimReward");
        Click("Reward", "OnBackButton");
        DieToLoseScreen();
        Click("LooseScreen", "OnBackButton");
        Click("MainMenu", "OnGameStatsButton");
        var stats = Panel<GameStatsHandler>("GameStats");
        Assert.Equal("1", stats.TotalDeaths.text);
        Assert.Equal("200", stats.TotalCoinsCollected.text);
        // Time spent needs only to be positive, but the label must match the stored value exactly.
        Assert.True(PreferenceManager.GetTotalTimeSpend > 0);
        Assert.Equal(PreferenceManager.GetTotalTimeSpend.ToString(), stats.TotalTimeSpend.text);
        Click("GameStats", "OnBackButton");
        Assert.False(stats.gameObject.activeSelf);
    }

    [Fact]
    public void DailyRewardPaysOnceThenBothWidgetsCountDown()
    {
        Launch();
        var ui = ReferenceManager.instance.uiManager;
        Click("DailyReward", "ClaimReward");
        Assert.Equal(200, Coins);
        Assert.True(Panel("Reward").activeSelf);
        Assert.Equal("+200", Panel<RewardScreen>("Reward").CoinsPlaceHolder.text);
        Click("Reward", "OnBackButton");
        Host.Wait(1f);
        // The countdown starts at 8 hours, so one second after the claim the menu timer reads 7:59
        // and so on, which starts with 7:5.
        Assert.StartsWith("7:5", ui.rewardMainMenu.timerText.text);
        // The lose screen widget shares the claim and is already counting down.
        Assert.True(ui.rewardLooseScreen.isTimerRunning);
        Assert.False(ui.rewardLooseScreen.IsRewardReady);
        // A second claim during the countdown pays nothing and opens no reward screen.
        Click("DailyReward", "ClaimReward");
        Assert.Equal(200, Coins);
        Assert.False(Panel("Reward").activeSelf);
    }

    [Fact]
    public void DailyRewardIsReadyAgainEightHoursAfterTheClaim()
    {
        Launch(() =>
        {
            // Setting sysStringFirst to 0 and the last claim time 8 hours back makes the reward
            // ready at launch.
            PlayerPrefs.SetInt("sysStringFirst", 0);
            PreferenceManager.getRewardTime = DateTime.Now.AddHours(-8).ToBinary().ToString();
        });
        Assert.Equal("Ready", ReferenceManager.instance.uiManager.rewardMainMenu.timerText.text);
        Click("DailyReward", "ClaimReward");
        Assert.Equal(200, Coins);
    }

    [Fact]
    public void FiftiethFireRubyFromARunBecomesAHeart()
    {
        Launch(() =>
        {
            PreferenceManager.GetTutorialState = 0;
            // 49 stored plus the run's one fire ruby makes 50, which is traded for one life and
            // resets the count to 0.
            PreferenceManager.GetTotalFireballs = 49;
        });
        DieToLoseScreen();
        Click("LooseScreen", "OnFireballButton");
        Assert.Equal(1, Lives);
        Assert.Equal(0, PreferenceManager.GetTotalFireballs);
        Assert.Equal("0/50", Panel<FireRubyBarHandler>("FireballStore").CounterText.text);
        var heart = Panel<FireRubyBarHandler>("FireballStore").HeartAnimation;
        Assert.True(heart.gameObject.activeSelf && heart.HeartCount.text == "+1");
        // Closing the fire ruby panel returns to the lose screen it was opened from.
        Click("FireballStore", "SetActive", "false");
        Assert.True(Panel("LooseScreen").activeSelf);
    }

    [Fact]
    public void FireRubyBarTradesFiftyForAHeartAndFillsWithTheRest()
    {
        // With 53 stored, 50 become one life at once and the remaining 3 show as 3/50.
        Launch(() => PreferenceManager.GetTotalFireballs = 53);
        ReferenceManager.instance.uiManager.ActivatePanel("FireballStore");
        var bar = Panel<FireRubyBarHandler>("FireballStore");
        Assert.Equal(1, Lives);
        Assert.Equal("3/50", bar.CounterText.text);
        // The bar fills gradually: after 2.5 s it is between 1 and 2, and by 5.5 s it has reached
        // 3.
        Host.Wait(2.5f);
        Assert.InRange(bar.RubyBar.value, 1f, 2f);
        Host.Wait(3f);
        Assert.Equal(3f, bar.RubyBar.value);
    }

    [Fact]
    public void EscapeClosesEachPanelAndTakesTheLoseScreenToTheMenu()
    {
        Launch(() => PreferenceManager.GetTutorialState = 0);
        // Each menu button's panel must close on Escape and hand back to the main menu.
        foreach (var (button, panel) in new[] { ("OnItemStoreButton", "Shop"), ("OnCoinsIcon", "Store"), ("OnSettingsButton", "Settings"), ("OnMissionButton", "Missions") })
        {
            Click("MainMenu", button);
            Assert.True(Panel(panel).activeSelf);
            Host.Key(KeyCode.Escape);
            Assert.False(Panel(panel).activeSelf);
            Assert.True(Panel("MainMenu").activeSelf);
        }
        DieToLoseScreen();
        // On the lose screen Escape leaves for the menu instead of only closing the panel.
        Host.Key(KeyCode.Escape);
        Assert.False(Panel("LooseScreen").activeSelf);
        Assert.True(Panel("MainMenu").activeSelf);
    }
}
