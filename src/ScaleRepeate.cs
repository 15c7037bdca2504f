using UnityEngine;

/// <summary>
/// A repeating scale pulse: playAnimation grows the object to ScaleMultiplier times its scale and
/// back, over and over, until StopAnimation puts the original scale back.
/// </summary>
public class ScaleRepeate : MonoBehaviour
{
    public float ScaleMultiplier = 1.2f;
    public float TweenTime = 0.5f;

    bool isPlaying;
    Vector3 originalScale;

    public void playAnimation()
    {
        // A second call while pulsing is ignored, so the remembered scale is never a mid-pulse one.
        if (isPlaying)
        {
            return;
        }
        isPlaying = true;
        originalScale = transform.localScale;
        LeanTween.scale(gameObject, originalScale * ScaleMultiplier, TweenTime).setEase(LeanTweenType.easeInOutSine).setLoopPingPong();
    }

    public void StopAnimation()
    {
        if (!isPlaying)
        {
            return;
        }
        isPlaying = false;
        LeanTween.cancel(gameObject);
        transform.localScale = originalScale;
    }
}
