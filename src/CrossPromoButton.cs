/*
 * Handles the cross-promo panel: a click opens the promoted app's store page, and both click and
 * close show the banner again, notify the main menu and destroy the panel.
 */
using UnityEngine;

public class CrossPromoButton : MonoBehaviour
{
    public delegate void ClickAction();
    public static event ClickAction OnAdClicked;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void OnPromoClicked()
    {
        // Takes the link's last path segment, then the text after its last '=', so a link ending
        // "page?id=abc" gives "abc".
        string[] LinkParts = ReferenceManager.instance.remoteSettingsManager._RemoteSettings[2].value[ReferenceManager.instance.remoteSettingsManager.currentIndex].Split('/');
        LinkParts = LinkParts[LinkParts.Length - 1].Split('=');
        MonoBehaviourSingleton<AppstoreHandler>.Instance.openAppInStore(LinkParts[LinkParts.Length - 1]);
        onClose(false);
        GAManager.instance.DesignEvent("Mainmenu:CP:Click");
    }

    public void onClose(bool isButton)
    {
        // Only a press on the close button raises OnAdClicked and logs the close event.
        if (isButton)
        {
            if (OnAdClicked != null)
            {
                OnAdClicked();
            }
            GAManager.instance.DesignEvent("Mainmenu:CP:Close");
        }
        ReferenceManager.instance.adManager.ShowBanner();
        ReferenceManager.instance.uiManager.PanelsRerefences["MainMenu"].GetComponent<MainMenu>().OnCrossPromoClosed();
        Destroy(gameObject);
    }
}
