using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Holds the remote settings: [0] the cross-promo switch, [1] the promo video URLs, [2] the promoted
/// apps' store links. The values set in the scene are used until Unity's RemoteSettings arrive.
/// </summary>
public class RemoteSettingManager : MonoBehaviour
{
    public delegate void RemoteSettingsAction();
    public static event RemoteSettingsAction OnRemoteSettings;

    public List<RemoteSettingEntry> _RemoteSettings = new List<RemoteSettingEntry>();

    [Header("RunTime")]
    public int currentIndex;
    public bool HasRecievedRemoteSettings;
    public int GlobalHighScore;

    void Awake()
    {
        GlobalHighScore = PreferenceManager.GlobalHighScore;
    }

    void OnEnable()
    {
        RemoteSettings.Updated += OnRemoteSettingsUpdated;
    }

    void OnDisable()
    {
        RemoteSettings.Updated -= OnRemoteSettingsUpdated;
    }

    void OnRemoteSettingsUpdated()
    {
        // A key the server does not have keeps its scene value.
        foreach (RemoteSettingEntry entry in _RemoteSettings)
        {
            entry.value = RemoteSettings.GetString(entry.key, string.Join(",", entry.value)).Split(',');
        }
        GlobalHighScore = RemoteSettings.GetInt("GlobalHighScore", PreferenceManager.GlobalHighScore);
        PreferenceManager.GlobalHighScore = GlobalHighScore;
        HasRecievedRemoteSettings = true;
        if (OnRemoteSettings != null)
        {
            OnRemoteSettings();
        }
    }
}
