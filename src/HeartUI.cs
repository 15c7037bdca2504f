/*
 * Shows the heart total, first from preferences and then from HeartsManager's update event while
 * enabled.
 */
using UnityEngine;
using UnityEngine.UI;

public class HeartUI : MonoBehaviour {

	public Text HeartText;

	void OnEnable ()
	{
		HeartsManager.OnHeartsUpdated += OnHeartUpdated;
		HeartText.text = PreferenceManager.GetTotalLifes.ToString ();

	}

	void OnDisable ()
	{
		// Unsubscribing here stops the static event from calling an instance that is disabled or
		// destroyed.
		HeartsManager.OnHeartsUpdated -= OnHeartUpdated;
	}

	void OnHeartUpdated (int amount)
	{
		HeartText.text = amount.ToString ();
	}

}
