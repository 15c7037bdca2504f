/*
 * Dims the gem reward shown on the button to AlphaValue transparency. This happens at start if the
 * reward was already claimed, or when another script calls DeactivateGemTextAndImage.
 */
using UnityEngine;
using UnityEngine.UI;

public class InstagramButtonScript : MonoBehaviour {
	
	public GameObject GemsText;
    public GameObject GemImage;
    public GameObject Bar;
	public int GemsValue = 50;
    [Range(0f,1f)]
    public float AlphaValue = 0.5f;

	void Start () 
	{
		if(PreferenceManager.GetInstagramState == 1)
		{
            DeactivateGemTextAndImage();
        }
	}
		
	public void DeactivateGemTextAndImage()
	{
        // The text is made black and the image white, each with the chosen alpha.
        GemsText.GetComponent<Text>().color = new Color(0, 0, 0, AlphaValue);
        GemImage.GetComponent<Image>().color = new Color(1, 1, 1, AlphaValue);
    }
}
