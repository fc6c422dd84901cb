// Stand-in for the LeanTween tweening package: move and scale an object over a time, frame by
// frame, in scaled time unless told to ignore it, with the two eases the game asks for.
using System;
using System.Collections.Generic;
using UnityEngine;

public enum LeanTweenType
{
    linear,
    easeOutBack,
    easeOutElastic
}

public class LTDescr
{
    internal GameObject target;
    internal bool scale, ignoreTimeScale;
    internal Vector3 from, to;
    internal float duration, elapsed;
    internal LeanTweenType ease;

    public LTDescr setIgnoreTimeScale(bool useUnScaledTime)
    {
        ignoreTimeScale = useUnScaledTime;
        return this;
    }

    public LTDescr setEase(LeanTweenType easeType)
    {
        ease = easeType;
        return this;
    }
}

public static class LeanTween
{
    static readonly List<LTDescr> tweens = new List<LTDescr>();

    public static LTDescr move(GameObject gameObject, Vector3 to, float time) => Add(gameObject, false, gameObject.transform.position, to, time);

    public static LTDescr scale(GameObject gameObject, Vector3 to, float time) => Add(gameObject, true, gameObject.transform.localScale, to, time);

    static LTDescr Add(GameObject target, bool scale, Vector3 from, Vector3 to, float time)
    {
        var tween = new LTDescr { target = target, scale = scale, from = from, to = to, duration = time };
        tweens.Add(tween);
        return tween;
    }

    internal static void Step()
    {
        foreach (LTDescr tween in tweens.ToArray())
        {
            if (tween.target == null)
            {
                tweens.Remove(tween);
                continue;
            }
            tween.elapsed += tween.ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime;
            float t = tween.duration <= 0 ? 1 : Math.Min(1, tween.elapsed / tween.duration);
            Vector3 value = tween.from + (tween.to - tween.from) * Ease(tween.ease, t);
            if (tween.scale)
            {
                tween.target.transform.localScale = value;
            }
            else
            {
                tween.target.transform.position = value;
            }
            if (t >= 1)
            {
                tweens.Remove(tween);
            }
        }
    }

    static float Ease(LeanTweenType ease, float t)
    {
        if (ease == LeanTweenType.easeOutBack)
        {
            const float s = 1.70158f;
            t -= 1;
            return t * t * ((s + 1) * t + s) + 1;
        }
        if (ease == LeanTweenType.easeOutElastic && t > 0 && t < 1)
        {
            return (float)(Math.Pow(2, -10 * t) * Math.Sin((t - 0.075) * 2 * Math.PI / 0.3) + 1);
        }
        return t;
    }

    internal static void Clear() => tweens.Clear();
}
