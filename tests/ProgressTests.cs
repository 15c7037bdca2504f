/*
 * Checks missions and perks across runs by seeding mission slots, perk state and coins through
 * Launch, then reading stored preferences and panel sprites after runs and shop clicks. Missions
 * are tracked as a state value per slot plus a current index, and perks as GetPerksState together
 * with CanPurchasePerk, which a run that used the perk returns to (-1, 0). StartRun, RunTapping
 * and Die move through a run in order, so an assertion placed after Die sees what that run paid.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Missions and perks.</summary>
public class ProgressTests : GameTest
{
    /// <summary>
    /// Turning the tutorial off keeps its obstacle and panel out of the runs.
    /// </summary>
    static readonly Action NoTutorial = () => PreferenceManager.GetTutorialState = 0;
    static ReferenceManager R { get { return ReferenceManager.instance; } }

    /// <summary>
    /// 2.5 s after the hit the lose screen is up.
    /// </summary>
    static void Die() { RunIntoObstacle(); Host.Wait(2.5f); }

    /// <summary>
    /// The state after a used perk: no perk chosen (-1) and CanPurchasePerk 0.
    /// </summary>
    static void AssertPerkReset() { Assert.Equal((-1, 0), (PreferenceManager.GetPerksState, PreferenceManager.CanPurchasePerk)); }

    [Fact]
    public void DistanceMissionCompletesInRunPaysShowsInListAdShuffles()
    {
        Launch(NoTutorial);
        StartRun();
        // About 10.5 s of tapping carries the player past 50 m, so the distance mission completes
        // while the run goes on.
        RunTapping(10.5f);
        var notifier = Panel<MissionNotifier>("MissionNotifier");
        Assert.True(notifier.gameObject.activeSelf);
        Assert.Equal(("REACH 50M", "+10", 20), (notifier.Description.text, notifier.NoOfGemsText.text, PreferenceManager.GetCurrency));
        Die();
        Click("LooseScreen", "OnBackButton");
        Click("MainMenu", "OnMissionButton");
        var m = Panel<MissionsScript>("Missions");
        Func<int, Sprite> row = i => m.Missions[i].BaseImage.sprite;
        // Mission rows are zero-based: row 0 is done, row 1 is active, row 2 is still blocked.
        Assert.Equal((m.SucceeededSprite, m.ActivatedSprite, m.BlockedSprite), (row(0), row(1), row(2)));
        Click("Missions", "OnWatchAdForShuffle");
        int current = PreferenceManager.GetCurrentMission;
        // The shuffle activates a later mission and blocks row 1 again.
        Assert.True(current > 1 && row(current) == m.ActivatedSprite && row(1) == m.BlockedSprite);

        // With every other mission done, a shuffle keeps the current one.
        Launch(() =>
        {
            // Sets every mission slot to unlocked by reflection, skipping GetMissionsState, so the
            // shuffle has no mission to pick but the current one.
            foreach (var slot in typeof(PreferenceManager).GetProperties().Where(p => p.Name.StartsWith("GetMission") && p.Name != "GetMissionsState")) slot.SetValue(null, Constants.Unlocked);
            PreferenceManager.GetMissionTwo = Constants.Activated;
            PreferenceManager.GetCurrentMission = 1;
        });
        Click("MainMenu", "OnMissionButton");
        Click("Missions", "OnShuffleButton");
        m = Panel<MissionsScript>("Missions");
        Assert.Equal((1, m.ActivatedSprite), (PreferenceManager.GetCurrentMission, row(1)));
    }

    [Fact]
    public void PlayCountThenCoinsThenHeadsMissionsCompleteInOrder()
    {
        // A played count of 4 makes the next death the fifth game, which completes mission 1 and
        // moves to mission 2 with 10 more coins.
        Launch(() => { NoTutorial(); PreferenceManager.GetMissionOne = 1; PreferenceManager.GetMissionTwo = 2; PreferenceManager.GetCurrentMission = 1; PreferenceManager.GetGamePlayedCount = 4; PreferenceManager.GetCurrency = 2000; });
        StartRun();
        Die();
        Assert.Equal((2, 2010), (PreferenceManager.GetCurrentMission, PreferenceManager.GetCurrency));
        Click("LooseScreen", "PlayAgain");
        Host.Wait(4f);
        // The longer second run completes mission 2, moving to 3 with currency at 2030.
        RunTapping(11f);
        Die();
        Assert.Equal((3, 2030), (PreferenceManager.GetCurrentMission, PreferenceManager.GetCurrency));
        Click("LooseScreen", "OnBackButton");
        Click("MainMenu", "OnItemStoreButton");
        // The heads mission stays current until the second head is bought; the two purchases take
        // currency from 2030 to 40.
        for (int tile = 3; tile < 5; tile++)
        {
            Assert.Equal(3, PreferenceManager.GetCurrentMission);
            Click("HeadsPage1Tile" + tile, "OnSelection");
            Click("Shop", "OnDirectBuy", "NotEnoughCoins");
        }
        Assert.Equal((4, 40), (PreferenceManager.GetCurrentMission, PreferenceManager.GetCurrency));
    }

    [Fact]
    public void HeadStartFliesToHundredMetersOnceOnePerkAtATime()
    {
        // Perk 2 costs 300, taking 1000 coins to 700; choosing another perk is then refused with a
        // message.
        Launch(() => { NoTutorial(); PreferenceManager.GetCurrency = 1000; });
        Click("MainMenu", "OnItemUpgradeButton");
        Click("Perk2", "OnSelection");
        Click("PerksPage", "OnDirectBuy", "NotEnoughCoins");
        Assert.Equal((2, 1, 700), (PreferenceManager.GetPerksState, PreferenceManager.CanPurchasePerk, PreferenceManager.GetCurrency));
        Click("Perk5", "OnSelection");
        Assert.Equal("YOU CAN UNLOCK ONLY ONE POWER UP AT A TIME.", Panel<Shop>("Shop").PerksPanel.DisplayText.text);
        // Escape leaves the shop for the menu so the run starts from the play button.
        Host.Key(KeyCode.Escape);
        Click("MainMenu", "OnPlayButton");
        Host.Wait(3f);
        // The head start aims at the first spawn point of the newest patch.
        var point = R.environmentSpawnManager.lastSpawnedPatch.GetComponent<HeadStartSpawnPointsHandler>().SpawnPoints[0].position;
        // During the flight the body is off and the game is not yet running.
        Assert.True(R.playerScript.HeadStartParticles.activeSelf && !R.playerScript.playerBody.enabled && !GameManager.instance.isGameRunning);
        Host.Wait(0.3f);
        // 0.3 s later the player sits within 1 unit short of that point in x, with at least 100 m
        // scored and normal running resumed.
        Assert.InRange(R.playerScript.transform.position.x, point.x - 1, point.x);
        Assert.True(R.uiManager.scoreCount >= 100 && GameManager.instance.isGameRunning && !R.playerScript.HeadStartParticles.activeSelf);
        AssertPerkReset();
        Die();
        Assert.Equal(-1, PreferenceManager.GetCurrentPerk);
        Click("LooseScreen", "OnBackButton");
        int coins = PreferenceManager.GetCurrency;
        Click("MainMenu", "OnItemUpgradeButton");
        Click("PerksPage", "OnBuyRandom", "NotEnoughCoins");
        Assert.InRange(PreferenceManager.GetPerksState, 0, 8);
        // A random perk charges RandomPerkValue and picks a state from 0 to 8, whose sprite the
        // tile shows.
        Assert.Equal((1, coins - Constants.RandomPerkValue), (PreferenceManager.CanPurchasePerk, PreferenceManager.GetCurrency));
        Assert.Equal("Perk" + PreferenceManager.GetPerksState, Panel<Shop>("Shop").PerksPanel.ItemTweener.BaseItemImage.sprite.name);
    }

    [Fact]
    public void EachPerkShowsInNextRunAndIsResetAfterIt()
    {
        Launch(() => { NoTutorial(); PreferenceManager.GetCurrency = 3000; });
        // The perks are bought one at a time, each used for one run and checked after the death.
        foreach (int perk in new[] { 0, 7, 3, 4, 6, 1, 8 })
        {
            Click("MainMenu", "OnItemUpgradeButton");
            Click("Perk" + perk, "OnSelection");
            Click("PerksPage", "OnDirectBuy", "NotEnoughCoins");
            Host.Key(KeyCode.Escape);
            StartRun();
            // Perk 3 raises max speed to 7.5 and perk 4 lowers it to 2.5; the others keep 5.
            Assert.Equal(perk == 3 ? 7.5f : perk == 4 ? 2.5f : 5f, R.playerScript.maxSpeed);
            RunTapping(6f);
            Die();
            // Perk 0 makes the run's fire ruby +2 and perk 7 makes it +4.
            Assert.Equal(perk == 0 ? "+2" : perk == 7 ? "+4" : "+1", Panel<LooseScreen>("LooseScreen").fireballCounter.text);
            Assert.Equal(perk == 6, Panel("Reward").activeSelf);
            // Perk 6 opens the reward screen with twice the HUD gem count, e.g. 15 gems shown
            // gives +30.
            if (perk == 6) Assert.Equal("+" + 2 * int.Parse(Panel<HUD>("HUD").gemText.text), Panel<RewardScreen>("Reward").CoinsPlaceHolder.text);
            AssertPerkReset();
            Click("LooseScreen", "OnBackButton");
        }
    }

    [Fact]
    public void InvincibilityPassesObstaclesUntilTapOrTimerEnds()
    {
        // Perk 5 is preset as bought, so the run starts invincible.
        Action invincible = () => { NoTutorial(); PreferenceManager.GetPerksState = 5; PreferenceManager.CanPurchasePerk = 1; };
        Launch(invincible);
        StartRun();
        Assert.True(R.playerScript.invincibilityTimer.gameObject.activeSelf);
        RunIntoObstacle();
        // The player ran through the obstacle instead of stopping, reaching x below -10.
        Assert.True(R.playerScript.transform.position.x < -10);
        AssertPerkReset();
        Launch(invincible);
        StartRun();
        // Tapping for 5 s ends invincibility while the run carries on.
        RunTapping(5f);
        Assert.True(GameManager.instance.isGameRunning && !R.playerScript.invincibilityTimer.gameObject.activeSelf);
        AssertPerkReset();
    }
}
