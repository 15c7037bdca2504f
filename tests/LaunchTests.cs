using UnityEngine;
using Xunit;

public class LaunchTests : GameTest
{
    [Fact]
    public void LaunchShowsSplashThenMainMenuWithScoresMusicAndReward()
    {
        Host.Start();
        Assert.Equal("panels: Splash", Host.Screen().Split('\n')[0]);
        Host.Wait(1.4f);
        Assert.False(Panel("MainMenu").activeSelf);
        Host.Wait(0.2f);

        var menu = Panel<MainMenu>("MainMenu");
        Assert.True(menu.gameObject.activeInHierarchy);
        Assert.StartsWith("HINT: ", menu.HintText.text);
        Assert.Equal("BEST SCORE: 0m || GLOBAL BEST: 1335m", menu.HighScoreText.text);
        Assert.Equal("Ready", menu.dailyRewardMainMenu.timerText.text);
        Assert.Equal("BgMusic", ReferenceManager.instance.audioHandler.MusicAudioSource.clip.name);
        Assert.True(ReferenceManager.instance.audioHandler.MusicAudioSource.isPlaying);
        Assert.Equal(1, PreferenceManager.GetTotalLaunches);
        // The menu panel is enabled once when UIManager makes it (a prefab saved active) and once when it is shown.
        Assert.Equal(2, PreferenceManager.GetTotalSessions);
        // The one exception the game itself raises at launch: the lose screen reads a follow camera no run has made.
        Assert.Contains("LooseScreen.OnEnable", Output.ToString());
    }
}
