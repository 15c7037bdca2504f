using System.Collections.Generic;
using UnityEngine;
using PlayFab;
using PlayFab.ClientModels;

/// <summary>
/// PlayFab login and leaderboards: posts this player's scores and finds the week's top player
/// each time the main menu opens.
/// </summary>
public class LoginManager : MonoBehaviour
{
    public delegate void TopPlayerAction();
    public static event TopPlayerAction OnTopPlayerRecieved;

    const string AllTimeStatistic = "AllTimeHighScore";
    const string WeeklyStatistic = "WeeklyHighScore";

    void OnEnable()
    {
        UIManager.OnResetClicked += GetTopPlayer;
    }

    void OnDisable()
    {
        UIManager.OnResetClicked -= GetTopPlayer;
    }

    void Start()
    {
        LoginWithCustomIDRequest request = new LoginWithCustomIDRequest { CustomId = SystemInfo.deviceUniqueIdentifier, CreateAccount = true };
        PlayFabClientAPI.LoginWithCustomID(request, OnLogin, OnPlayFabError);
    }

    void OnLogin(LoginResult result)
    {
        GameManager.instance.myPlayFabId = result.PlayFabId;
        // The main menu opens 1.5 s after start; the top player is asked for once it is up.
        Invoke("GetTopPlayer", 2f);
    }

    public void SetScoreOnPlayFabAllTime(int score)
    {
        PostScore(AllTimeStatistic, score);
    }

    public void SetScoreOnPlayFabWeekly(int score)
    {
        PostScore(WeeklyStatistic, score);
    }

    void PostScore(string statistic, int score)
    {
        UpdatePlayerStatisticsRequest request = new UpdatePlayerStatisticsRequest
        {
            Statistics = new List<StatisticUpdate> { new StatisticUpdate { StatisticName = statistic, Value = score } }
        };
        PlayFabClientAPI.UpdatePlayerStatistics(request, result => Debug.Log("PlayFab: " + statistic + " " + score + " posted"), OnPlayFabError);
    }

    void GetTopPlayer()
    {
        GetLeaderboardRequest request = new GetLeaderboardRequest { StatisticName = WeeklyStatistic, StartPosition = 0, MaxResultsCount = 1 };
        PlayFabClientAPI.GetLeaderboard(request, OnLeaderboard, OnPlayFabError);
    }

    /// <summary>
    /// An empty board has no top player, so nothing is raised then. The last top player is stored
    /// after the listeners ran, so PlayerOfTheDayUI still compares against the previous one, and
    /// only when the menu's listeners got it, so a top player no one was shown is not kept as seen.
    /// </summary>
    void OnLeaderboard(GetLeaderboardResult result)
    {
        if (result.Leaderboard.Count == 0)
        {
            return;
        }

        PlayerLeaderboardEntry top = result.Leaderboard[0];
        GameManager.instance.topPlayer = new TopPlayer
        {
            PlayFabId = top.PlayFabId,
            PlayerName = top.DisplayName ?? string.Empty,
            scoreValue = top.StatValue,
            countryCode = string.Empty
        };
        GameManager.instance.isMeATopPlayer = top.PlayFabId == GameManager.instance.myPlayFabId;

        if (OnTopPlayerRecieved != null)
        {
            OnTopPlayerRecieved();
            PreferenceManager.GetLastTopPlayer = top.PlayFabId;
        }
    }

    void OnPlayFabError(PlayFabError error)
    {
        Debug.Log("PlayFab: " + error.ErrorMessage);
    }
}
