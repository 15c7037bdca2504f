/*
 * Picks the next cross-promo entry at random from the third remote setting's value array and
 * stores it as the remote settings manager's currentIndex and in player prefs.
 */
using UnityEngine;

public class AppAvailabilityCheck 
{
    public static bool CheckIfAppIsAvailable()
    {
        ReferenceManager.instance.remoteSettingsManager.currentIndex = Random.Range(0, ReferenceManager.instance.remoteSettingsManager._RemoteSettings[2].value.Length);
        // With two or more entries the index is redrawn until it differs from the stored one; with
        // a single entry it stays 0.
        while (ReferenceManager.instance.remoteSettingsManager._RemoteSettings[2].value.Length > 1
            && ReferenceManager.instance.remoteSettingsManager.currentIndex == GetLastPromoIndex)
        {
            ReferenceManager.instance.remoteSettingsManager.currentIndex = Random.Range(0, ReferenceManager.instance.remoteSettingsManager._RemoteSettings[2].value.Length);
        }         
        GetLastPromoIndex = ReferenceManager.instance.remoteSettingsManager.currentIndex;

        return false;
    }

    public static int GetLastPromoIndex
    {
        get
        {
            return PlayerPrefs.GetInt("LAST_PROMO_INDEX", 1);
        }
        set
        {
            PlayerPrefs.SetInt("LAST_PROMO_INDEX", value);
        }
    }
}
