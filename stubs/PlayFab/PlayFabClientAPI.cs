// Stand-in for the PlayFab client SDK and its server (not served by any registry): the calls LoginManager makes, answered on the next frame from memory.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using PlayFab.ClientModels;
using UnityEngine;

namespace PlayFab
{
    public static class PlayFabClientAPI
    {
        static HashSet<string> accounts = new HashSet<string>();
        // Statistic name -> PlayFabId -> the last value posted.
        static Dictionary<string, Dictionary<string, int>> statistics = new Dictionary<string, Dictionary<string, int>>();
        static string loggedInId;

        static PlayFabClientAPI()
        {
            PlayerLoop.Cleared += Clear;
        }

        public static void LoginWithCustomID(LoginWithCustomIDRequest request, Action<LoginResult> resultCallback, Action<PlayFabError> errorCallback)
        {
            Answer(errorCallback, false, () =>
            {
                // The id is derived from the custom id, so it stays the same for it.
                string playFabId = Convert.ToHexString(SHA256.HashData(Encoding.UTF8.GetBytes(request.CustomId)), 0, 8);
                if (!accounts.Contains(playFabId) && !request.CreateAccount)
                {
                    errorCallback?.Invoke(new PlayFabError { ErrorMessage = "User not found" });
                    return;
                }
                accounts.Add(playFabId);
                loggedInId = playFabId;
                resultCallback?.Invoke(new LoginResult { PlayFabId = playFabId });
            });
        }

        public static void UpdatePlayerStatistics(UpdatePlayerStatisticsRequest request, Action<UpdatePlayerStatisticsResult> resultCallback, Action<PlayFabError> errorCallback)
        {
            Answer(errorCallback, true, () =>
            {
                foreach (StatisticUpdate update in request.Statistics)
                {
                    if (!statistics.ContainsKey(update.StatisticName))
                    {
                        statistics[update.StatisticName] = new Dictionary<string, int>();
                    }
                    statistics[update.StatisticName][loggedInId] = update.Value;
                }
                resultCallback?.Invoke(new UpdatePlayerStatisticsResult());
            });
        }

        public static void GetLeaderboard(GetLeaderboardRequest request, Action<GetLeaderboardResult> resultCallback, Action<PlayFabError> errorCallback)
        {
            Answer(errorCallback, true, () =>
            {
                Dictionary<string, int> values;
                statistics.TryGetValue(request.StatisticName, out values);
                List<PlayerLeaderboardEntry> board = (values ?? new Dictionary<string, int>())
                    .OrderByDescending(pair => pair.Value)
                    .Select((pair, i) => new PlayerLeaderboardEntry { PlayFabId = pair.Key, StatValue = pair.Value, Position = i })
                    .Skip(request.StartPosition)
                    .Take(request.MaxResultsCount ?? 10)
                    .ToList();
                resultCallback?.Invoke(new GetLeaderboardResult { Leaderboard = board });
            });
        }

        // Answers on the next frame: an error while offline, or without a login when one is needed.
        static void Answer(Action<PlayFabError> errorCallback, bool needsLogin, Action answer)
        {
            PlayerLoop.Later(() =>
            {
                if (!PlayerLoop.Online)
                {
                    errorCallback?.Invoke(new PlayFabError { ErrorMessage = "Cannot reach the PlayFab server" });
                }
                else if (needsLogin && loggedInId == null)
                {
                    errorCallback?.Invoke(new PlayFabError { ErrorMessage = "Must be logged in to call this method" });
                }
                else
                {
                    answer();
                }
            });
        }


        static void Clear()
        {
            accounts.Clear();
            statistics.Clear();
            loggedInId = null;
        }
    }

    /// <summary>
    /// Only a message is carried here; PlayFab's error also has an Error code and an HttpCode,
    /// which callers can branch on.
    /// </summary>
    public class PlayFabError
    {
        public string ErrorMessage;
    }
}
