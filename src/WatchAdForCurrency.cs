/*
 * Plays the shared rewarded ad and on completion only adds the coin reward, without the reward
 * panel that Shop and Store open.
 */
using UnityEngine;
using UnityEngine.UI;

public class WatchAdForCurrency : MonoBehaviour
{
    
    public void OnWatchAdForCoins()
    {
        // Listeners are cleared first so this is the only handler on the placement.
        ReferenceManager.instance.adManager.AdPlacements[Constants.adRewardedVideoPlacementIndex].CallbackEvent.RemoveAllListeners();
        ReferenceManager.instance.adManager.AdPlacements[Constants.adRewardedVideoPlacementIndex].CallbackEvent.AddListener(OnAdWatchedForCoins);
        ReferenceManager.instance.adManager.ShowRewardedVideoInterstitial(Constants.adRewardedVideoPlacementIndex);
    }

    public void OnAdWatchedForCoins()
    {
        ReferenceManager.instance.currencyManager.AddToCurrency(Constants.CoinRewardForAds);
    }
}
