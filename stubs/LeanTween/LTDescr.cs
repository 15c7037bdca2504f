// Stand-in for LeanTween's tween handle (not served by any registry): the ease, completion and loop settings the game uses.
using System;
using UnityEngine;

public class LTDescr
{
    enum Loop { None, Clamp, PingPong }

    internal GameObject target;
    internal Action onComplete;
    internal bool dropped;
    float time;
    float passed;
    bool backwards;
    Loop loop;
    LeanTweenType ease = LeanTweenType.linear;
    Action<float> apply;

    internal LTDescr(GameObject target, float time, Action<float> apply)
    {
        this.target = target;
        this.time = time;
        this.apply = apply;
    }

    public LTDescr setEase(LeanTweenType ease)
    {
        this.ease = ease;
        return this;
    }

    public LTDescr setOnComplete(Action onComplete)
    {
        this.onComplete = onComplete;
        return this;
    }

    public LTDescr setLoopClamp()
    {
        loop = Loop.Clamp;
        return this;
    }

    public LTDescr setLoopPingPong()
    {
        loop = Loop.PingPong;
        return this;
    }

    // Moves the tween on by dt; true when it has ended at its target.
    internal bool Step(float dt)
    {
        passed += dt;
        if (passed >= time)
        {
            if (loop == Loop.None)
            {
                apply(1f);
                return true;
            }
            passed = time > 0f ? passed % time : 0f;
            if (loop == Loop.PingPong)
            {
                backwards = !backwards;
            }
        }
        float r = time > 0f ? passed / time : 0f;
        apply(Ease(backwards ? 1f - r : r));
        return false;
    }

    float Ease(float r)
    {
        switch (ease)
        {
            case LeanTweenType.easeOutBack:
                float s = 1.70158f;
                r -= 1f;
                return r * r * ((s + 1f) * r + s) + 1f;
            case LeanTweenType.easeInOutSine:
                return -0.5f * ((float)Math.Cos(Math.PI * r) - 1f);
            // Every other ease type is treated as linear in this stub, unlike LeanTween, which
            // gives each LeanTweenType its own curve.
            default:
                return r;
        }
    }
}
