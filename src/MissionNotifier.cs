/*
 * Slides a mission-complete banner in with LeanTween, holds it for Delay seconds, slides it out
 * and then deactivates this GameObject. On screen it spends 2 × TweenTime + Delay, e.g. 0.5 + 2 +
 * 0.5 = 3 seconds.
 */
using UnityEngine;
using UnityEngine.UI;

public class MissionNotifier : MonoBehaviour
{
    public RectTransform notifier;
    public Vector3 MoveInValue;
    public Vector3 MoveOutValue;
    public float Delay;
    public float TweenTime;
    public LeanTweenType NotifierTweenType = LeanTweenType.linear;

    public Text NoOfGemsText;
    public Text Description;
    void OnEnable()
    {
    }

    public void TweenInNotifier(string description, int Gems)
    {
        NoOfGemsText.text = "+" + Gems;
        Description.text = description.ToUpper();
        LeanTween.move(notifier, MoveInValue, TweenTime).setEase(NotifierTweenType).setOnComplete(OnComplete);

    }

    void TweenOutNotifier()
    {
        LeanTween.move(notifier, MoveOutValue, TweenTime).setEase(NotifierTweenType).setOnComplete(Deactivate);

    }

    void Deactivate()
    {
        this.gameObject.SetActive(false);

    }

    void OnComplete()
    {
        // The hold is timed with Invoke by name, starting only once the slide-in has finished.
        Invoke("TweenOutNotifier", Delay);
    }
}
