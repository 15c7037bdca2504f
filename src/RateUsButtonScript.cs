/*
 * Dims the rate button's gem label and icon at start once rating is recorded.
 */
using UnityEngine;
using UnityEngine.UI;

public class RateUsButtonScript : MonoBehaviour {

    public GameObject GemsText;
    public GameObject GemImage;
    public GameObject Bar;
    public int GemsValue =50;
    [Range(0.0f, 1f)]
    public float AlphaValue = 0.5f;

   void Start()
    {
        if (PreferenceManager.GetRateUSState == 1)
        {
            DeactivateGemTextAndImage();
        }
    }

    public void DeactivateGemTextAndImage()
    {
        // Sets the full RGB too, so the text becomes black and the icon untinted.
        GemsText.GetComponent<Text>().color = new Color(0, 0, 0, AlphaValue);
        GemImage.GetComponent<Image>().color = new Color(1, 1, 1, AlphaValue);
    }
}
