using UnityEngine;

/// <summary>
/// Scales its object in from zero to TargetScale.
/// </summary>
public class ScaleTween : MonoBehaviour
{
    public Vector3 TargetScale = Vector3.one;
    public float TweenTime = 0.5f;

    public void PlayTween()
    {
        LeanTween.cancel(gameObject);
        transform.localScale = Vector3.zero;
        LeanTween.scale(gameObject, TargetScale, TweenTime).setEase(LeanTweenType.easeOutBack);
    }
}
