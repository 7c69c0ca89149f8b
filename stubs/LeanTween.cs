// Stands in for the LeanTween asset, with only the members that the game calls: value and alpha
// tweens with real easing, ticked each frame by the engine stand-in.
using System;
using UnityEngine;
using UnityEngine.UI;

public static class LeanTween
{
    public static LTDescr value(float from, float to, float time)
    {
        var tween = new LTDescr { from = from, to = to, time = time };
        Engine.tweens.Add(tween);
        return tween;
    }

    // The alpha of that object's Image colour, from what it is when the tween starts.
    public static LTDescr alpha(RectTransform rectTrans, float to, float time)
    {
        var image = rectTrans.GetComponent<Image>();
        var tween = value(0, to, time).setOnUpdate((float a) =>
            image.color = new Color(image.color.r, image.color.g, image.color.b, a));
        tween.begin = () => image.color.a;
        return tween;
    }
}

public class LTDescr
{
    internal float from, to, time, delay, passed;
    internal Func<float> begin;
    Func<float, float> ease = t => t;
    bool unscaled;
    Action<float> onUpdate;
    Action onComplete;

    public LTDescr setEaseInQuad() => Ease(t => t * t);
    public LTDescr setEaseInOutQuad() => Ease(t => t < 0.5f ? 2 * t * t : 1 - 2 * (1 - t) * (1 - t));
    public LTDescr setEaseInCubic() => Ease(t => t * t * t);
    public LTDescr setEaseInOutCubic() => Ease(t => t < 0.5f ? 4 * t * t * t : 1 - 4 * (1 - t) * (1 - t) * (1 - t));

    LTDescr Ease(Func<float, float> f)
    {
        ease = f;
        return this;
    }

    public LTDescr setDelay(float delay)
    {
        this.delay = delay;
        return this;
    }

    // Unscaled time, so that menus fade while the game is paused.
    public LTDescr setIgnoreTimeScale(bool useUnScaledTime)
    {
        unscaled = useUnScaledTime;
        return this;
    }

    public LTDescr setOnUpdate(Action<float> onUpdate)
    {
        this.onUpdate = onUpdate;
        return this;
    }

    public LTDescr setOnComplete(Action onComplete)
    {
        this.onComplete = onComplete;
        return this;
    }

    // One frame's step; true once the tween has ended.
    internal bool Tick()
    {
        float dt = unscaled ? Time.unscaledDeltaTime : Time.deltaTime;
        if (delay > 0)
        {
            delay -= dt;
            if (delay > 0) return false;
            dt = -delay;
        }
        if (begin != null)
        {
            from = begin();
            begin = null;
        }
        passed += dt;
        float ratio = passed >= time - 1e-5f ? 1 : passed / time;
        onUpdate?.Invoke(from + (to - from) * ease(ratio));
        if (ratio < 1) return false;
        onComplete?.Invoke();
        return true;
    }
}
