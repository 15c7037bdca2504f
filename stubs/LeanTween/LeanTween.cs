// Stand-in for the LeanTween tween library (not served by any registry): only the tweens the game starts, run by the player loop.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class LeanTween
{
    static List<LTDescr> tweens = new List<LTDescr>();

    static LeanTween()
    {
        PlayerLoop.Tick += Update;
        PlayerLoop.Cleared += tweens.Clear;
    }

    public static LTDescr move(GameObject gameObject, Vector3 to, float time)
    {
        Transform t = gameObject.transform;
        Vector3 from = t.position;
        return Add(gameObject, time, r => t.position = Lerp(from, to, r));
    }

    // The target's position is read each frame, so the tween ends where the target is then.
    public static LTDescr move(GameObject gameObject, Transform to, float time)
    {
        Transform t = gameObject.transform;
        Vector3 from = t.position;
        return Add(gameObject, time, r => t.position = Lerp(from, to.position, r));
    }

    public static LTDescr move(RectTransform rectTransform, Vector3 to, float time)
    {
        Vector3 from = rectTransform.localPosition;
        // The stub moves localPosition; LeanTween's move for a RectTransform tweens
        // anchoredPosition3D, which differs from localPosition when the anchors or pivot are not
        // centred.
        return Add(rectTransform.gameObject, time, r => rectTransform.localPosition = Lerp(from, to, r));
    }

    public static LTDescr moveLocal(GameObject gameObject, Vector3 to, float time)
    {
        Transform t = gameObject.transform;
        Vector3 from = t.localPosition;
        return Add(gameObject, time, r => t.localPosition = Lerp(from, to, r));
    }

    public static LTDescr moveLocalY(GameObject gameObject, float to, float time)
    {
        Transform t = gameObject.transform;
        float from = t.localPosition.y;
        return Add(gameObject, time, r =>
        {
            Vector3 p = t.localPosition;
            p.y = r == 1f ? to : from + (to - from) * r;
            t.localPosition = p;
        });
    }

    public static LTDescr scale(GameObject gameObject, Vector3 to, float time)
    {
        Transform t = gameObject.transform;
        Vector3 from = t.localScale;
        return Add(gameObject, time, r => t.localScale = Lerp(from, to, r));
    }

    public static LTDescr scale(RectTransform rectTransform, Vector3 to, float time)
    {
        Vector3 from = rectTransform.localScale;
        return Add(rectTransform.gameObject, time, r => rectTransform.localScale = Lerp(from, to, r));
    }

    // Turns by the change in angle each frame, so a restarted loop turns back to its start.
    public static LTDescr rotateAround(GameObject gameObject, Vector3 axis, float add, float time)
    {
        Transform t = gameObject.transform;
        float done = 0f;
        return Add(gameObject, time, r =>
        {
            t.Rotate(axis, add * r - done);
            done = add * r;
        });
    }

    // Takes the shorter way round, as the angles read back lie within 0 to 360.
    public static LTDescr rotateZ(GameObject gameObject, float to, float time)
    {
        Transform t = gameObject.transform;
        float from = t.localEulerAngles.z;
        float target = from + ((to - from) % 360f + 540f) % 360f - 180f;
        return Add(gameObject, time, r =>
        {
            Vector3 e = t.localEulerAngles;
            e.z = r == 1f ? target : from + (target - from) * r;
            t.localEulerAngles = e;
        });
    }

    public static void cancel(GameObject gameObject)
    {
        foreach (LTDescr tween in tweens)
        {
            if (tween.target == gameObject)
            {
                tween.dropped = true;
            }
        }
        tweens.RemoveAll(tween => tween.dropped);
    }

    static LTDescr Add(GameObject gameObject, float time, Action<float> apply)
    {
        LTDescr tween = new LTDescr(gameObject, time, apply);
        tweens.Add(tween);
        return tween;
    }

    static Vector3 Lerp(Vector3 from, Vector3 to, float r)
    {
        return r == 1f ? to : from + (to - from) * r;
    }

    static void Update()
    {
        foreach (LTDescr tween in tweens.ToArray())
        {
            if (tween.dropped)
            {
                continue;
            }
            if (tween.target == null)
            {
                tween.dropped = true;
                tweens.Remove(tween);
            }
            else if (tween.Step(Time.deltaTime))
            {
                tween.dropped = true;
                tweens.Remove(tween);
                if (tween.onComplete != null)
                {
                    try { tween.onComplete(); }
                    catch (System.Exception e) { Debug.LogException(e); }
                }
            }
        }
    }
}
