/*
 * Runs the in-game HUD: the active perk icon and multiplier label, the distance score, the
 * session's gem count and the mission progress bar. OnEnable resets the session counters and
 * mission state, and shows "Ready" if a game is running. FillBar is called with the current
 * mission count. Whenever the bar fills, it pays out gems to several counters, clears the count
 * and moves to the next mission.
 */
using UnityEngine;
using UnityEngine.UI;

public class HUD : MonoBehaviour 
{
	public ParticlesObjectives ParticlesObjectives;

	public GameObject GlowBar;
	public GoTextUi goTextScript;

	public Image fillerImage;
	public Slider MissionSlider;
	public Text gemText;
	public Text ScoreText;
	public Text missionText;

	public MultiplierTweening Multiplier;
	public int gemCount;

	public Image PowerUpImage;
	public Sprite[] PowerUpIcon;

	public Text MissionText;

	int TargetValue = 25;
	int missionNumber = 1;

	bool isheadStart;



	void OnEnable ()
	{
		MissionSlider.value = 0;
		ParticlesObjectives.gameObject.SetActive (false);


		if (PreferenceManager.GetPerksState != -1) 
		{
			Debug.Log ("perks");
			// The saved perk number is used directly as an index, so the icon array order must
			// match the perk numbers; -1 means no perk.
			PowerUpImage.sprite =  PowerUpIcon [PreferenceManager.GetPerksState];

			PowerUpImage.enabled = true;	

			if (PreferenceManager.GetPerksState == Constants.DoubleCoins) {
				MissionText.text = "x2";	
				MissionText.gameObject.SetActive (true);
			} else if (PreferenceManager.GetPerksState == Constants.FireRuby)
			{MissionText.text = "x2";	
				MissionText.gameObject.SetActive (true);}	
			else if (PreferenceManager.GetPerksState == Constants.FireRubyX ||PreferenceManager.GetPerksState == Constants.CoinsX ) {
				MissionText.text = "x4";	
				MissionText.gameObject.SetActive (true);
			}
			else
			{
				MissionText.text = string.Empty;	
				MissionText.gameObject.SetActive (false);
			}
		} else
			{
			MissionText.text = string.Empty;	
			PowerUpImage.enabled = false;
			}
		
		TargetValue = 25;
		missionNumber = 1;


		// A head start adds 100 to every mission target shown, for example 125m instead of 25m.
		if (PreferenceManager.GetPerksState == Constants.HeadStart) {
			missionText.text = (TargetValue * missionNumber) + 100 + "m";
			isheadStart = true;
		} else {
			missionText.text = (TargetValue * missionNumber) + "m";
			isheadStart = false;
		}
			
		SetScore (ReferenceManager.instance.uiManager.scoreCount);
		Constants.CoinsinOneSession = 0;
		ReferenceManager.instance.currencyManager.currencyInOneSession = 0;
		gemCount = 0;
		gemText.text = gemCount.ToString ();
		ResetBar ();

		ReferenceManager.instance.uiManager.InvokeGemCallBack ();

		// "Ready" is only shown if a game is already running when the HUD is enabled.
		if (GameManager.instance.isGameRunning)
			goTextScript.TweenInGoText ("Ready");
	}

	void OnDisable ()
	{
		TargetValue = 25;
		missionNumber = 1;
	}

	public void SetScore (int score)
	{
		ScoreText.text = score + "m";
	}

	public void OnCoinsIcon () {
		ReferenceManager.instance.uiManager.ActivatePanel ("Store");
	}

	public void UpdateGemsText (int gem)
	{
		gemCount += gem;
		gemText.text = gemCount.ToString ();
	}

	/// <summary>
	/// The label shows TargetValue times the mission number, so mission 2 reads 50m. The fill
	/// divides by TargetValue alone, so 10 of 25 gives 0.4, and each mission fills at the same
	/// count.
	/// </summary>
	public void FillBar (int missionCount)
	{
		
		if (isheadStart) {
			missionText.text = (TargetValue * missionNumber) + 100 + "m";
		} else {
			missionText.text = (TargetValue * missionNumber) + "m";
		}

		float fill = (float)missionCount / TargetValue;
		MissionSlider.value = fill;

		if (MissionSlider.value == 1) {
			GlowBar.SetActive (true);
			ParticlesObjectives.gameObject.SetActive (true);
			// The same gem amount goes to the HUD, the saved currency, the session total and the
			// lose screen's session coins.
			UpdateGemsText (Constants.GemsAmountPerMission);
			ReferenceManager.instance.currencyManager.AddToCurrency (Constants.GemsAmountPerMission);
			ReferenceManager.instance.currencyManager.currencyInOneSession += Constants.GemsAmountPerMission;

			ReferenceManager.instance.uiManager.PanelsRerefences ["LooseScreen"].GetComponent<LooseScreen>().CoinsInSession += Constants.GemsAmountPerMission;
			Multiplier.PlayTween (Constants.GemsAmountPerMission);
			ResetBar ();
			missionNumber += 1;
			Invoke ("DeactivateGlowBar", 3f);
		}
	}

	void ResetBar ()
	{
		MissionSlider.value = 0;
		// Clearing the shared count as well as the slider makes the next mission start from zero.
		ReferenceManager.instance.uiManager.missionCount = 0;
	}

	void DeactivateGlowBar ()
	{
		GlowBar.SetActive(false);
	}
}
