/// <summary>
/// One remote setting: its key and its value, the remote string split at commas.
/// </summary>
[System.Serializable]
public class RemoteSettingEntry
{
    public string key;
    public string[] value;
}
