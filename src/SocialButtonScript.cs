/*
 * Shows a gem reward bar on a social or rating button and hides it once the matching stored state
 * is 1.
 */
using UnityEngine;
using UnityEngine.UI;

public class SocialButtonScript : MonoBehaviour
{
    public int GemsValue = 50;
    public Text GemsText;
    public GameObject GemImage;
    public GameObject Bar;
    public bool isFacebook;
    public bool isInstagram;
    public bool isRateUs;
    [Range(0.0f, 1.0f)]
    public float AlphaValue = 0.5f;

    private void Start()
    {
        GemsText.text = GemsValue.ToString();
    }

    private void OnEnable()
    {
        // The flags are checked independently, so the bar hides if any set flag has its stored
        // state at 1.
        if (isFacebook && PreferenceManager.GetFackBoookState == 1)
        {
            Bar.SetActive(false);
        }
        if (isInstagram && PreferenceManager.GetInstagramState == 1)
        {
            Bar.SetActive(false);
        }
        if (isRateUs && PreferenceManager.GetRateUSState == 1)
        {
            Bar.SetActive(false);
        }
    }

    public void DeactivateGemTextAndImage()
    {
        Bar.SetActive(false);
    }
}
