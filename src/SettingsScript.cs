/*
 * Drives the settings panel: on enable it returns to the main settings view and sets the sound,
 * vibration and tutorial toggle sprites from stored preferences, where 1 means on and any other
 * value means off. Each toggle button flips its stored value between 0 and 1 and updates its
 * sprite, and only the sound toggle raises OnSoundSettingsChanged. Social and rate buttons act on
 * every press but grant gems only on the first, guarded by a stored 0/1 flag. Other buttons hand
 * off to the UI manager, log analytics events or open links.
 */
using UnityEngine;
using UnityEngine.UI;

public class SettingsScript : MonoBehaviour {

    public delegate void SoundSettingAction();
    /// <summary>
    /// Static, so listeners receive sound changes from any settings instance without holding a
    /// reference.
    /// </summary>
    public static event SoundSettingAction OnSoundSettingsChanged;

    public SocialButtonScript facebookButtonScript;
    public SocialButtonScript instagramButtonScript;
    public SocialButtonScript rateUsButtonScript;

    public GameObject SettingsBackButton;
    public GameObject CreditsBackButton;
    public GameObject CreditsPanel;
    public GameObject SettingsPanel;

    [SerializeField]
    private Sprite On;
    [SerializeField]
    private Sprite OFF;
    [SerializeField]
    private Image VibrateImageBG;
    [SerializeField]
    private Image SoundImageBG;
    [SerializeField]
    private Image TutorialImageBG;
    // Use this for initialization

    private void OnEnable()
    {
        // Forces the settings view over credits so reopening never lands on the credits subpanel.
        SettingsPanel.SetActive(true);
        SettingsBackButton.SetActive(true);

        CreditsBackButton.SetActive(false);
        CreditsPanel.SetActive(false);

        //SetSoundButton
        if (PreferenceManager.GetSoundState == 1)
        {
            SetSoundButton(true);
        }
        else
        {
            SetSoundButton(false);
        }

        //SetVibrationButton
        if (PreferenceManager.GetVibrationState == 1)
        {
            SetVibrationButton(true);
        }
        else
        {
            SetVibrationButton(false);
        }

        //SetTutorialButton
        if (PreferenceManager.GetTutorialState == 1)
        {
            SetTutorialButton(true);
        }
        else
        {
            SetTutorialButton(false);
        }
        ReferenceManager.instance.uiManager.InvokeGemCallBack();

    }
    void Update()
    {
        // Escape is also what the Android back key reports, so it closes the panel.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            OnBackButton();
        }
    }

    public void OnCoinsIcon()
    {
        ReferenceManager.instance.uiManager.ActivatePanel("Store");
    }
    public void OnBackButton()
    {
        ReferenceManager.instance.uiManager.OnBackButton(gameObject); 
    }

    public void OnCreditsBackButton()
    {
        // Reverses what OnEnable sets up, swapping the credits view back to settings.
        CreditsPanel.SetActive(false);
        CreditsBackButton.SetActive(false);

        SettingsPanel.SetActive(true);
        SettingsBackButton.SetActive(true);
    }

    public void OnSoundButton()
    {
        if (PreferenceManager.GetSoundState == 1)
        {
            // The new value is stored before the event fires below.
            PreferenceManager.GetSoundState = 0;
           
            SetSoundButton(false);
        }
        else
        {
            PreferenceManager.GetSoundState = 1;
        
            SetSoundButton(true);
        }
        // The null check allows pressing the toggle with no listeners attached.
        if (OnSoundSettingsChanged != null)
        {
            OnSoundSettingsChanged();
        }
    }

    public void OnVibrateButton()
    {
        if (PreferenceManager.GetVibrationState == 1)
        {
            PreferenceManager.GetVibrationState = 0;
      
            SetVibrationButton(false);
        }
        else
        {
            PreferenceManager.GetVibrationState = 1;
       
            SetVibrationButton(true);
        }
    }

    public void OnTutorialButton()
    {
        if (PreferenceManager.GetTutorialState == 1)
        {
            PreferenceManager.GetTutorialState = 0;
     
            SetTutorialButton(false);
        }
        else
        {
            PreferenceManager.GetTutorialState = 1;
      
            SetTutorialButton(true);
        }
    }

    /// <summary>
    /// Only the sprite changes here; stored preferences are left untouched.
    /// </summary>
    private void SetSoundButton(bool state)
    {
        if (state)
        {
            SoundImageBG.sprite = On;
        }
        else
        {
            SoundImageBG.sprite = OFF;
        }
    }

    private void SetVibrationButton(bool state)
    {
        if (state)
        {
            VibrateImageBG.sprite = On;
        }
        else
        {
            VibrateImageBG.sprite = OFF;
        }
    }

    private void SetTutorialButton(bool state)
    {
        if (state)
        {
            TutorialImageBG.sprite = On;
        }
        else
        {
            TutorialImageBG.sprite = OFF;
        }
    }

    public void OnMoreGames()
    {
        // The flow string is kept on GAManager and then sent as a design event.
        GAManager.instance.gameFlowString = "PlayerSelectionMenu:Settings:MoreGames";
        GAManager.instance.DesignEvent(GAManager.instance.gameFlowString);
        Application.OpenURL("https://play.google.com/store/apps/developer?id=Example+Studio");
    }

    public void OnPrivacyPolicy()
    {
        Application.OpenURL("http://examplestudio.example/privacy-policy/");
        GAManager.instance.gameFlowString = "PlayerSelectionMenu:Settings:Privacy";
        GAManager.instance.DesignEvent(GAManager.instance.gameFlowString);
    }

    public void OnCreditsButton()
    {
        ReferenceManager.instance.uiManager.ActivatePanel("Credits");
    }




    public void OnFacebookButton()
    {
        Application.OpenURL("https://www.facebook.com/examplestudio/");
        // Only the first press gives gems: the flag is set to 1 here, so later presses just open
        // the page.
        if (PreferenceManager.GetFackBoookState == 0)
        {

            PreferenceManager.GetFackBoookState = 1;
            // The reward runs 0.1 seconds later via Invoke, which finds the method by name, so
            // renaming OnFacebook silently breaks it.
            Invoke("OnFacebook", 0.1f);
        }

    }

    void OnFacebook()
    {
        facebookButtonScript.DeactivateGemTextAndImage();
        // The amount comes from the button script's GemsValue, so each button sets its own reward.
        ReferenceManager.instance.currencyManager.AddToCurrency(facebookButtonScript.GemsValue);
    }

    public void OnRateButton()
    {
        // The rating prompt is requested on every press, regardless of the reward flag.
        RateUS.AskForRateUs();
        if (PreferenceManager.GetRateUSState == 0)
        {

            PreferenceManager.GetRateUSState = 1;
            Invoke("OnRateUs",0.1f);
        }
    }

    void OnRateUs()
    {
        rateUsButtonScript.DeactivateGemTextAndImage();
        ReferenceManager.instance.currencyManager.AddToCurrency(rateUsButtonScript.GemsValue);
    }

    public void OnInstagramButton()
    {
        Application.OpenURL("https://www.instagram.com/examplestudio/");
        if (PreferenceManager.GetInstagramState == 0)
        {

            // Same one-time guard as the other social button.
            PreferenceManager.GetInstagramState = 1;
           Invoke("OnInstagram",0.1f);
        }
    }

    void OnInstagram()
    {
        instagramButtonScript.DeactivateGemTextAndImage();
        ReferenceManager.instance.currencyManager.AddToCurrency(instagramButtonScript.GemsValue);
    }
}
