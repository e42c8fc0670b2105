// Stands in for LeanTween: one running tween, moved on by LeanTween's Update.
using System;
using UnityEngine;

public class LTDescr
{
    internal GameObject target;
    internal LTSpline spline;
    internal float time;
    internal float passed;
    internal bool done;
    LeanTweenType ease = LeanTweenType.linear;
    Action onComplete;
    Action<float> onUpdate;

    public LTDescr setEase(LeanTweenType easeType)
    {
        ease = easeType;
        return this;
    }

    public LTDescr setOnComplete(Action onComplete)
    {
        this.onComplete = onComplete;
        return this;
    }

    public LTDescr setOnUpdate(Action<float> onUpdate)
    {
        this.onUpdate = onUpdate;
        return this;
    }

    // Stops the tween where it is; it calls nothing more.
    public void reset()
    {
        done = true;
        onComplete = null;
        onUpdate = null;
    }

    internal void Step(float deltaTime)
    {
        if (target == null)
        {
            done = true;
            return;
        }
        passed += deltaTime;
        float ratio = time > 0f ? Mathf.Clamp01(passed / time) : 1f;
        float eased = Ease(ratio);
        target.transform.position = spline.point(eased);
        if (onUpdate != null) onUpdate(eased);
        if (ratio >= 1f && !done)
        {
            done = true;
            if (onComplete != null) onComplete();
        }
    }

    /// <summary>
    /// Only the three quad curves are shaped here, and every other LeanTweenType moves linearly;
    /// LeanTween applies each type's own curve.
    /// </summary>
    float Ease(float t)
    {
        switch (ease)
        {
            case LeanTweenType.easeOutQuad: return -t * (t - 2f);
            case LeanTweenType.easeInQuad: return t * t;
            case LeanTweenType.easeInOutQuad: return t < 0.5f ? 2f * t * t : -1f + (4f - 2f * t) * t;
            default: return t;
        }
    }
}
