/*
 * Button handlers for HUD panels: the back button closes the active panel, and the other buttons
 * open panels by name.
 */
using UnityEngine;

public class HudElements : MonoBehaviour 
{
	public void OnBackButton ()
	{
		ReferenceManager.instance.uiManager.DeactivatePanel (ReferenceManager.instance.uiManager.CurrentActivePanel());
	}

	public void OnSettingsButton () {
		ReferenceManager.instance.uiManager.ActivatePanel ("Settings");
	}

    public void OnCoinsIcon () 
    {
        ReferenceManager.instance.uiManager.ActivatePanel ("Store");
    }
}
