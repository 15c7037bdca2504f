using UnityEngine;

/// <summary>
/// The stored privacy consent flag: 1 once the player has given consent, 0 until then.
/// </summary>
public class PrivacyConsent
{
    public static int HasShownConsent
    {
        get { return PlayerPrefs.GetInt("PREF_PRIVACY_CONSENT", 0); }
        set { PlayerPrefs.SetInt("PREF_PRIVACY_CONSENT", value); }
    }
}
