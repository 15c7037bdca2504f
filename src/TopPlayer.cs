/// <summary>
/// The top player of the weekly leaderboard, as GameManager.topPlayer.
/// </summary>
[System.Serializable]
public class TopPlayer
{
    public string PlayFabId;
    public string PlayerName;
    public int scoreValue;
    public string countryCode;
}
