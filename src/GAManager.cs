using UnityEngine;
using GameAnalyticsSDK;

/// <summary>
/// Analytics wrapper, reached through the static instance.
/// </summary>
public class GAManager : MonoBehaviour
{
    public static GAManager instance = null;

    [Header("RunTime")]
    public string gameFlowString;

    void Awake()
    {
        // The first GAManager to wake becomes instance.
        if (instance == null)
        {
            instance = this;
        }
    }

    public void DesignEvent(string eventName)
    {
        GameAnalytics.NewDesignEvent(eventName);
    }
}
