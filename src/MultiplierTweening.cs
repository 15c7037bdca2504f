/*
 * Shows a "+N" multiplier label that moves to a target and then hides itself. PlayTween sets the
 * text, plays a sound and activates the object. Enabling starts a LeanTween move to
 * PosiitionToMove's world position over TimeToMove, and its completion deactivates the object.
 * Disabling restores the local position recorded in Start, ready for the next play.
 */
using UnityEngine;
using UnityEngine.UI;


public class MultiplierTweening : MonoBehaviour 
{

#region PublicVariables
public AudioClip MultiplierSfx;
public Transform PosiitionToMove;
public ScaleSizeAnim coinsTweenObject;
public Text MultiplierText;
public LeanTweenType TweenType = LeanTweenType.linear;
public float TimeToMove = 1.0f;
#endregion
#region PrivateVariables
Vector3 initialPosition;
#endregion

	void Start () 
    {
        initialPosition = this.gameObject.transform.localPosition;
	}

    void OnEnable()
    {
        LeanTween.move(this.gameObject, PosiitionToMove.position, TimeToMove).setEase(TweenType).setOnComplete(Deactivate);
    }
    public void PlayTween(int multiplier)
    {
        ReferenceManager.instance.audioHandler.PlaySingleSoundEffect(MultiplierSfx);
        
        MultiplierText.text = "+" + multiplier;
        this.gameObject.SetActive(true);
           
    }

    void OnDisable()
    {
        this.gameObject.transform.localPosition = initialPosition;
    }
    void Deactivate()
    {
        this.gameObject.SetActive(false);
    }
}
