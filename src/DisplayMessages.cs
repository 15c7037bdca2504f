/// <summary>
/// Serializable mission entry: message text, mission number and gem amount.
/// </summary>
[System.Serializable]
public class DisplayMessages
{
    public string Message;
    public int MissionNumber;
    public int gemAmount;
}
