/*
 * Plays runs end to end: the start camera hand-over, tapping to clear obstacles, score and gems,
 * the lose screen with its continue and replay paths, the tutorial stop, audio during a run and
 * the forced ads on lose screens. Die waits 2.1 s because the lose screen appears between 1.9 and
 * 2.1 s after the hit, and DieAfterAMinute passes the one-minute mark that makes a continue
 * available. Running needs both the game flag and the player's canRun, so a stopped player in a
 * running game does not count. State is read through the ReferenceManager and GameManager
 * singletons, so each check comes after Launch.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The run and what ends it, and the forced ads on lose screens.</summary>
public class RunTests : GameTest
{
    static readonly Action NoTutorial = () => PreferenceManager.GetTutorialState = 0;
    static ReferenceManager R { get { return ReferenceManager.instance; } }
    static LooseScreen Lose { get { return Panel<LooseScreen>("LooseScreen"); } }
    static bool Running { get { return GameManager.instance.isGameRunning && R.playerScript.canRun; } }

    static void Die() { RunIntoObstacle(); Host.Wait(2.1f); }
    static void DieAfterAMinute() { RunTapping(62); Die(); }
    /// <summary>
    /// Taps for a second, then polls every 0.1 s until the game marks an obstacle as the target,
    /// and returns it.
    /// </summary>
    static Obstacle FirstTarget() { RunTapping(1f); while (GameManager.instance.currentObstacleInTarget == null) Host.Wait(0.1f); return GameManager.instance.currentObstacleInTarget; }

    [Fact]
    public void RunAfterStartCameraTapsClearTargetsScorePaysGemsAndPatchesRoll()
    {
        Launch(NoTutorial);
        Click("MainMenu", "OnPlayButton");
        Host.Wait(1f);
        // In the first seconds the start camera is live and the follow camera is off; after 4 s
        // the start camera is destroyed.
        Assert.True(R.startCamera.gameObject.activeSelf && !R.playerCameraFolllow.gameObject.activeSelf);
        Host.Wait(3f);
        Assert.True(R.startCamera == null && Running);
        RunTapping(40);
        Host.Wait(0.3f);
        Assert.True(Running);
        var target = GameManager.instance.currentObstacleInTarget;
        // A cleared target has been moved to its positionToReach.
        Assert.Equal(target.positionToReach, target.targetParent.transform.localPosition);
        int score = R.uiManager.scoreCount;
        var hud = Panel<HUD>("HUD");
        // Gems are 5 per full 25 m by integer division, e.g. a score of 137 gives 137 / 25 * 5 =
        // 25.
        Assert.Equal((score + "m", (score / 25 * 5).ToString()), (hud.ScoreText.text, hud.gemText.text));
        // The follow camera keeps 8 to 10 units on x from the player.
        Assert.InRange(R.playerCameraFolllow.transform.position.x - R.playerScript.transform.position.x, 8, 10);
        var patches = UnityEngine.Object.FindObjectsOfType(typeof(EnvironmentPatch)).Select(p => ((Component)p).transform.position.x - R.playerScript.transform.position.x);
        // Two patches exist at this point, each within PatchLength of the player on x, with at
        // least one at smaller x.
        Assert.Equal(2, patches.Count());
        Assert.True(patches.Max() <= MainScene.PatchLength && patches.Min() < 0);

        // A bracket with a single patch gives that patch again.
        Launch(NoTutorial);
        // Dropping index 1 from each bracket leaves the spawner a single choice, and a run past
        // PatchLength needs it to spawn that patch again.
        foreach (var bracket in R.environmentSpawnManager.EnvironmnetPatchPrefabs) bracket.environList.RemoveAt(1);
        StartRun();
        RunTapping(15);
        Assert.True(Running && R.uiManager.scoreCount > MainScene.PatchLength);
    }

    [Fact]
    public void MissedObstacleEndsRunLoseScreenTwoSecondsLaterNoContinue()
    {
        Launch(NoTutorial);
        StartRun();
        RunIntoObstacle();
        int score = R.uiManager.scoreCount;
        // At the hit the camera flags it and the run's stats are written: one game, one fire ruby,
        // one death, and the score saved.
        Assert.True(R.playerCameraFolllow.isPlayerHit && score > 0);
        Assert.Equal((1, 1, 1), (PreferenceManager.GetGamesPlayed, PreferenceManager.GetTotalFireballs, PreferenceManager.GetTotalDeaths));
        Assert.Equal(score, PreferenceManager.GetScore);
        Host.Wait(1.9f);
        // At 1.9 s the camera has zoomed below a 45 field of view and the score has been posted,
        // but the lose screen is not up yet.
        Assert.True(R.playerCameraFolllow._ChildCamera.GetComponent<Camera>().fieldOfView < 45);
        Assert.Contains("AllTimeHighScore " + score + " posted", Output.ToString());
        Assert.False(Lose.gameObject.activeSelf);
        Host.Wait(0.2f);
        // Without a minute of running only the replay screen shows, not continue.
        Assert.True(Lose.ReplayScreen.activeSelf && !Lose.ContinueScreen.activeSelf);
        Assert.Equal((score + "m", "BEST " + score + "m", "+1"), (Lose.ScoreText.text, Lose.BestScoreText.text, Lose.fireballCounter.text));
    }

    [Fact]
    public void TutorialStopsPlayerUntilPanelTappedThenTapMovesItsObstacle()
    {
        Launch();
        StartRun();
        Host.Wait(2f);
        var tutorial = R.utilityRefrences.tutorialObstacle;
        float x = R.playerScript.transform.position.x;
        // A tap before the panel is handled leaves the player where it stopped and the obstacle
        // unmoved.
        Host.Tap();
        Host.Wait(1f);
        Assert.True(Panel("Tutorial").activeSelf && !tutorial.isMoved);
        Assert.Equal(x, R.playerScript.transform.position.x);
        // After OnTutorialTapped a tap moves the tutorial obstacle and restarts the run.
        Click("Tutorial", "OnTutorialTapped");
        Host.Tap();
        Host.Wait(0.5f);
        Assert.True(!Panel("Tutorial").activeSelf && Running);
        Assert.Equal(tutorial.positionToReach, tutorial.targetParent.transform.localPosition);
        RunTapping(3f);
        // x below -15 shows the run went on past the tutorial obstacle.
        Assert.True(Running && R.playerScript.transform.position.x < -15);
    }

    [Fact]
    public void ContinueAfterAMinuteByAdPutsPlayerPastObstacleOncePerRun()
    {
        Launch(NoTutorial);
        StartRun();
        DieAfterAMinute();
        // After a minute the continue screen shows with its countdown running.
        Assert.True(Lose.ContinueScreen.activeSelf && Lose.isTimeRunning);
        var obstacle = GameManager.instance.currentObstacleInTarget;
        Click("LooseScreen", "OnContinue");
        Host.Wait(1.5f);
        Assert.True(!Lose.gameObject.activeSelf && Panel("HUD").activeSelf && Running);
        // The player is set back at smaller x than the obstacle that hit it, so the run resumes
        // past it.
        Assert.True(R.playerScript.transform.position.x < obstacle.transform.position.x);
        Die();
        // A second death in the same run offers only replay.
        Assert.True(Lose.ReplayScreen.activeSelf && !Lose.ContinueScreen.activeSelf);
    }

    [Fact]
    public void CountdownEndGivesReplayNoHeartOpensStoreBoughtHeartContinues()
    {
        Launch(() => { NoTutorial(); PreferenceManager.GetCurrency = 500; });
        StartRun();
        DieAfterAMinute();
        // Letting the continue countdown run out switches to replay.
        Host.Wait(5.1f);
        Assert.True(Lose.ReplayScreen.activeSelf && !Lose.ContinueScreen.activeSelf);
        Click("LooseScreen", "PlayAgain");
        Host.Wait(4f);
        DieAfterAMinute();
        // With no hearts, the extra life button opens the store.
        Click("LooseScreen", "OnExtraLifeButton");
        Host.Wait(6f);
        Assert.True(Panel("Store").activeSelf && Lose.ContinueScreen.activeSelf);
        // 500 coins buy one life; using it on the continue screen leaves 0 lives and resumes the
        // run.
        Click("Store", "OnBuyLifeForCoinsButton");
        Click("Store", "OnBackButton");
        Click("LooseScreen", "OnExtraLifeButton");
        Host.Wait(1.5f);
        Assert.Equal(0, PreferenceManager.GetTotalLifes);
        Assert.True(Running);
    }

    [Fact]
    public void PlayAgainStartsRunEvenAfterLingeringBackGoesToMenu()
    {
        Launch(NoTutorial);
        StartRun();
        Die();
        // Waiting 6 s on the lose screen before PlayAgain checks that a late click still starts a
        // run.
        Host.Wait(6f);
        var first = R.playerScript;
        int sessions = PreferenceManager.GetTotalSessions;
        Click("LooseScreen", "PlayAgain");
        Host.Wait(0.3f);
        // PlayAgain destroys the old player, counts one more session and resets the HUD score.
        Assert.True(first == null && Panel("HUD").activeSelf && !Lose.gameObject.activeSelf);
        Assert.Equal((sessions + 1, "0m"), (PreferenceManager.GetTotalSessions, Panel<HUD>("HUD").ScoreText.text));
        Host.Wait(4f);
        Assert.True(Running);
        Die();
        Click("LooseScreen", "OnBackButton");
        // Back from the lose screen also destroys the player.
        Assert.True(Panel("MainMenu").activeSelf && !Lose.gameObject.activeSelf && R.playerScript == null);
    }

    [Fact]
    public void MusicPerHeadCameraShakesOnLandingTapSoundsVaryPitchOverlapOnExtraSources()
    {
        // Head 5 is paired with its own music track.
        Launch(() => { NoTutorial(); PreferenceManager.GetCurrentHead = 5; });
        var audio = R.audioHandler;
        Assert.StartsWith("pressed", Host.Press("PlayButton"));
        Assert.Equal("ButtonClickSfx", audio.sfxAudioSource.clip.name);
        Host.Wait(4f);
        Assert.Equal("EmaraMusic", audio.MusicAudioSource.clip.name);
        var twoWay = FirstTarget();
        Host.Tap();
        // Each tap sound shifts pitch by 0.01 to 0.02 from 1.
        Assert.InRange(Math.Abs(audio.sfxAudioSource.pitch - 1), 0.01f, 0.02f);
        Host.Wait(0.3f);
        // Landing shakes the child camera off its zero local position.
        Assert.NotEqual(Vector3.zero, R.playerCameraFolllow._ChildCamera.transform.localPosition);
        int sources = audio.GetComponents<AudioSource>().Length;
        Host.Tap();
        // A tap while the effects source is busy adds one AudioSource; the extra is removed once
        // done, leaving one after 1 s.
        Assert.Equal(sources + 1, audio.GetComponents<AudioSource>().Length);
        RunIntoObstacle();
        Assert.InRange(R.playerScript.transform.position.x - twoWay.transform.position.x, 0, 2);
        Host.Wait(1f);
        Assert.Single(audio.GetComponents<AudioSource>());
    }

    [Fact]
    public void ForcedAdEverySecondLoseScreenPastThirdLaunchVideoStaticNative()
    {
        Launch(NoTutorial);
        StartRun();
        var ads = new List<string>();
        for (int seen = 0; ; Click("LooseScreen", "PlayAgain"), Host.Wait(4f))
        {
            Die();
            // Only output since the previous death is examined, so each entry reflects one lose
            // screen.
            string fresh = Output.ToString().Substring(seen);
            seen += fresh.Length;
            ads.Add(fresh.Contains("showing video") ? "video" : fresh.Contains("showing interstitial") ? "static" : fresh.Contains("showing native") ? "native" : "-");
            if (ads.Count == 6) break;
        }
        // Six lose screens alternate between no ad and an ad, cycling video, static interstitial
        // and native.
        Assert.Equal("- video - static - native", string.Join(" ", ads));
        Assert.True(Lose.NativeAdParent.activeSelf);
        Assert.StartsWith("pressed", Host.Press("NativeAdImage"));
        Assert.Contains("[GameAnalytics] design event: Tapdaq:CrossPromotion:Click", Output.ToString());
        // The native ad hides after a press.
        Assert.False(Lose.NativeAdImage.gameObject.activeInHierarchy);

        // The native ad shown again later in the session reports one click a press.
        for (int more = 0; more < 12 && !Lose.NativeAdImage.gameObject.activeInHierarchy; more++) { Click("LooseScreen", "PlayAgain"); Host.Wait(4f); Die(); }
        // Counting from here isolates the output of this one press.
        int before = Output.ToString().Length;
        Assert.StartsWith("pressed", Host.Press("NativeAdImage"));
        // Exactly one click line is logged for one press, even though the native ad was shown
        // before in the session.
        Assert.Single(Output.ToString().Substring(before).Split('\n'), line => line.Contains("native ad clicked"));
    }
}
