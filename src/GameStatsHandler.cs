/*
 * Fills the stats panel with totals from saved preferences and handles its navigation and social
 * buttons. Each social button opens its page every time, but only rewards gems the first time.
 * That first time is noted by a saved flag, and a delayed call then dims the button and adds its
 * GemsValue to the currency.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameStatsHandler : MonoBehaviour {


	public SocialButtonScript facebookButtonScript;  
	public SocialButtonScript instagramButtonScript;  
	public SocialButtonScript rateUsButtonScript;
	public Text TotalTimeSpend;
	public Text TotalCoinsCollected;
	public Text TotalAdsWatched;
	public Text TotalDeaths;


	void OnEnable ()
	{
		TotalTimeSpend.text =  PreferenceManager.GetTotalTimeSpend.ToString ();
			
		TotalCoinsCollected.text =  PreferenceManager.GetTotalCoinsCollected.ToString ();
		TotalDeaths.text =  PreferenceManager.GetTotalDeaths.ToString ();
	}

	public void OnBackButton ()
	{
		ReferenceManager.instance.uiManager.OnBackButton (gameObject);
	}

	public void OnSettingsButton ()
	{
		ReferenceManager.instance.uiManager.ActivatePanel ("Settings");
	}

	public void OnFacebookButton ()
	{
		Application.OpenURL ("https://www.facebook.com/examplestudio/");
		// The flag is set before the delayed call, so further taps in the 0.1 second gap cannot
		// queue a second reward.
		if (PreferenceManager.GetFackBoookState == 0) {
			PreferenceManager.GetFackBoookState = 1;
			// The call is made by method name, so renaming OnFacebook would silently stop the
			// reward.
			Invoke ("OnFacebook", 0.1f);
		}

	}

	void OnFacebook ()
	{
		facebookButtonScript.DeactivateGemTextAndImage ();
		ReferenceManager.instance.currencyManager.AddToCurrency (facebookButtonScript.GemsValue);
	}


	public void OnRateButton ()
	{
		RateUS.AskForRateUs ();
		if (PreferenceManager.GetRateUSState == 0) {
			PreferenceManager.GetRateUSState = 1;
			Invoke ("OnRateUs", 0.1f);
		}

	}

	void OnRateUs ()
	{
		rateUsButtonScript.DeactivateGemTextAndImage ();
		ReferenceManager.instance.currencyManager.AddToCurrency (rateUsButtonScript.GemsValue);
	}

	public void OnInstagramButton ()
	{
		Application.OpenURL ("https://www.instagram.com/examplestudio/");

		if (PreferenceManager.GetInstagramState == 0) {
			PreferenceManager.GetInstagramState = 1;
			Invoke ("OnInstagram", 0.1f);
		}
	}
	void OnInstagram ()
	{

		instagramButtonScript.DeactivateGemTextAndImage ();
		ReferenceManager.instance.currencyManager.AddToCurrency (instagramButtonScript.GemsValue);
	}
}
