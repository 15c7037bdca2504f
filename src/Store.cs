/*
 * Runs the store screen: on enable it sets up the remove ads button, fills gem, life and bundle
 * labels from constants and copies store prices from the IAP manager. Buttons forward to purchase
 * and restore calls, buy a life for coins, play a rewarded ad for coins or open social pages. Back
 * handling matches the shop's, resuming the LooseScreen panel when it is active.
 */
using UnityEngine;
using UnityEngine.UI;


public class Store : MonoBehaviour
{
    #region variables
    public Button RemoveAdButton;
    public Button RestorePurchases;
    public Text GemsRequiredToGetLifePlaceHolder;
    public Text GemsAmountForIAPBundleOnePlaceHolder;
    public Text GemsAmountForIAPBundleTwoPlaceHolder;
    public Text NumberOLivesForIAPBundleThreePlaceHolder;
    public HeartHandler HeartAnimation;
    public GameObject NotificationPanel;
    public Text PanelDisplayText;
    public Text[] pricesText;
    #endregion variables
    #region MainFunctions
    private void OnEnable()
    {
        RestorePurchases.gameObject.SetActive(false);
        RemoveAdButton.gameObject.SetActive(true);
        // Stored value 1 disables the button and 0 enables it; any other value leaves it as it
        // was, while the button itself is always shown.
        if (PreferenceManager.AdsRemoved == 1)
        {
            RemoveAdButton.interactable = false;
        }
        else if (PreferenceManager.AdsRemoved == 0)
        {
            RemoveAdButton.interactable = true;
        }
        GemsRequiredToGetLifePlaceHolder.text = Constants.GemsRequiredToBuyOneLife.ToString();
        GemsAmountForIAPBundleOnePlaceHolder.text = Constants.CurrencyForIap_1.ToString();
        GemsAmountForIAPBundleTwoPlaceHolder.text = Constants.CurrencyForIap_2.ToString();
        NumberOLivesForIAPBundleThreePlaceHolder.text = Constants.LifeCounterForStore.ToString();
        ReferenceManager.instance.uiManager.InvokeGemCallBack();
        // pricesText[i] pairs with Iaps[i], so Iaps needs at least as many entries; an empty price
        // keeps the label's current text.
        for (int i = 0; i < pricesText.Length; i++)
        {
            if (!ReferenceManager.instance.iapManager.Iaps[i].Price.Equals(string.Empty))
            {
                pricesText[i].text = ReferenceManager.instance.iapManager.Iaps[i].Price;
            }
        }
    }
    #endregion MainFunctions
    #region Event Methods

    public void OnIAP(int index)
    {
        ReferenceManager.instance.iapManager.BuyIAP(index);
    }

    public void OnBuyLifeForCoinsButton()
    {
        // Currency equal to the cost is enough: the +1 heart animation starts, one heart is added
        // and the cost removed; otherwise the notification panel shows the message.
        if (ReferenceManager.instance.currencyManager.GetCurrentCurrency() >= Constants.GemsRequiredToBuyOneLife)
        {
            HeartAnimation.HeartCount.text = "+1";
            HeartAnimation.gameObject.SetActive(true);
            ReferenceManager.instance.heartsManager.AddToHearts(1);
            ReferenceManager.instance.currencyManager.RemoveFromCurrency(Constants.GemsRequiredToBuyOneLife);
        }
        else
        {
            ShowNotification("NOT ENOUGH COINS");
        }
    }
    /// <summary>
    /// One panel serves every message; OnCrossButton hides it.
    /// </summary>
    private void ShowNotification(string message)
    {
        PanelDisplayText.text = message;
        NotificationPanel.SetActive(true);
    }
    public void OnCrossButton()
    {
        NotificationPanel.SetActive(false);
    }

    public void OnRestore()
    {
        ReferenceManager.instance.iapManager.Restore();
    }
    #endregion EventMethods
    private void Update()
    {
        // Unity also reports the Android back key as Escape.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            OnBackButton();
        }
    }

    public void OnBackButton()
    {
        // Same resume of the LooseScreen timer and audio as in Shop.OnBackButton, before the UI
        // manager handles back.
        if (ReferenceManager.instance.uiManager.PanelsRerefences["LooseScreen"].activeInHierarchy)
        {
            ReferenceManager.instance.uiManager.PanelsRerefences["LooseScreen"].GetComponent<LooseScreen>().isTimeRunning = true;
            ReferenceManager.instance.uiManager.PanelsRerefences["LooseScreen"].GetComponent<LooseScreen>().contTimeSfx.UnPause();
            ReferenceManager.instance.uiManager.PanelsRerefences["LooseScreen"].GetComponent<LooseScreen>().continuePanel.UnPause();
            ReferenceManager.instance.uiManager.PanelsRerefences["LooseScreen"].gameObject.GetComponent<AudioSource>().UnPause();
        }
        ReferenceManager.instance.uiManager.OnBackButton(this.gameObject);
    }

    public void OnCoinsIcon()
    {
        ReferenceManager.instance.uiManager.ActivatePanel("Store");
    }

    public void OnWatchAdForCoins()
    {
        // Clears the shared placement's listeners so only this handler receives the reward.
        ReferenceManager.instance.adManager.AdPlacements[Constants.adRewardedVideoPlacementIndex].CallbackEvent.RemoveAllListeners();
        ReferenceManager.instance.adManager.AdPlacements[Constants.adRewardedVideoPlacementIndex].CallbackEvent.AddListener(OnAdWatchedForCoins);
        ReferenceManager.instance.adManager.ShowRewardedVideoInterstitial(Constants.adRewardedVideoPlacementIndex);
    }

    public void OnAdWatchedForCoins()
    {
        ReferenceManager.instance.currencyManager.AddToCurrency(Constants.CoinRewardForAds);
        ReferenceManager.instance.uiManager.PanelsRerefences["Reward"].GetComponent<RewardScreen>().CoinsPlaceHolder.text = "+" + Constants.CoinRewardForAds;
        ReferenceManager.instance.uiManager.ActivatePanel("Reward");
    }

    public void OnFacebookButton()
    {
        // Opens a fixed social page in the system browser.
        Application.OpenURL("https://www.facebook.com/examplegamepage/");
    }

    public void OnRateButton()
    {
        RateUS.AskForRateUs();
    }

    public void OnInstagramButton()
    {
        Application.OpenURL("https://www.instagram.com/examplegamepage/");
    }
}
