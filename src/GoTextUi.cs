/*
 * Shows a word by scaling the text to MoveInValue, then after Delay seconds scales it to
 * MoveOutValue, both with the same ease and duration.
 */
using UnityEngine;
using UnityEngine.UI;

public class GoTextUi : MonoBehaviour {

	public RectTransform GoRectTransform;

	public Vector2 MoveInValue;
	public Vector2 MoveOutValue;

	public float Delay;
	public float TweenTime;

	public LeanTweenType GoTweenType =  LeanTweenType.easeOutBack;
	void OnEnable () 
	{
		
	}

	public void TweenInGoText (string word)
	{
		GetComponent <Text>().text = word;
		LeanTween.scale (GoRectTransform, MoveInValue, TweenTime).setEase (GoTweenType).setOnComplete (OnComplete);
	}


	void OnComplete ()
	{
		// The pause before the exit tween begins only after the entry tween ends.
		Invoke ("TweenOutGoText", Delay);
	}

	public void TweenOutGoText ()
	{
		LeanTween.scale (GoRectTransform, MoveOutValue, TweenTime).setEase (GoTweenType);
	}

}
