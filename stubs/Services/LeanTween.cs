// Stands in for the LeanTween tweening library (LeanTween, LTDescr, LeanTweenType): real tweens run
// each frame by a hidden updater object: delayed calls, move, scale, value and text alpha, with
// the eases the game uses. A tween whose GameObject is destroyed is dropped.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Only these four ease types exist here, and any other value would move linearly; the real
/// LeanTweenType has many more, such as easeInQuad and easeOutElastic.
/// </summary>
public enum LeanTweenType
{
    linear,
    easeOutQuad,
    easeInOutQuart,
    easeOutBack,
}

public class LTDescr
{
    internal GameObject target;
    internal float time, passed;
    internal bool started, paused, ignoreTimeScale;
    internal LeanTweenType ease = LeanTweenType.linear;
    internal Action begin;                // reads the start value when the tween starts
    internal Func<float, float> apply;    // sets the eased fraction (0..1); gives what onUpdate gets
    internal Action<float> onUpdate;
    internal Action onComplete;
    internal Action<object> onCompleteObject;
    internal object onCompleteParam;

    public LTDescr setEase(LeanTweenType easeType) { ease = easeType; return this; }
    public LTDescr setIgnoreTimeScale(bool useUnscaledTime) { ignoreTimeScale = useUnscaledTime; return this; }
    public LTDescr setOnUpdate(Action<float> onUpdate) { this.onUpdate = onUpdate; return this; }
    public LTDescr setOnComplete(Action onComplete) { this.onComplete = onComplete; return this; }
    public LTDescr setOnComplete(Action<object> onComplete) { onCompleteObject = onComplete; return this; }

    public LTDescr setOnComplete(Action<object> onComplete, object onCompleteParam)
    {
        onCompleteObject = onComplete;
        this.onCompleteParam = onCompleteParam;
        return this;
    }

    public LTDescr setOnCompleteParam(object onCompleteParam) { this.onCompleteParam = onCompleteParam; return this; }

    internal void Complete()
    {
        onComplete?.Invoke();
        onCompleteObject?.Invoke(onCompleteParam);
    }

    // Advances by dt; true when finished.
    internal bool Advance(float dt)
    {
        if (!started)
        {
            started = true;
            begin?.Invoke();
        }
        passed += dt;
        float t = time > 0 ? Mathf.Clamp01(passed / time) : 1f;
        float e = Eased(t);
        float reported = apply != null ? apply(e) : e;
        onUpdate?.Invoke(reported);
        return t >= 1f;
    }

    float Eased(float t)
    {
        switch (ease)
        {
            case LeanTweenType.easeOutQuad: return 1f - (1f - t) * (1f - t);
            case LeanTweenType.easeInOutQuart: return t < 0.5f ? 8f * t * t * t * t : 1f - Mathf.Pow(2f - 2f * t, 4f) / 2f;
            case LeanTweenType.easeOutBack:
                const float k = 1.70158f;
                float u = t - 1f;
                return 1f + (k + 1f) * u * u * u + k * u * u;
            default: return t;
        }
    }
}

public static class LeanTween
{
    static readonly List<LTDescr> tweens = new List<LTDescr>();
    static GameObject updater;

    // The hidden updater; tweens without a GameObject of their own hang on it.
    public static GameObject tweenEmpty
    {
        get
        {
            if (updater == null)
            {
                updater = new GameObject("~LeanTween");
                updater.AddComponent<LeanTweenUpdater>();
                UnityEngine.Object.DontDestroyOnLoad(updater);
            }
            return updater;
        }
    }

    static LTDescr Add(GameObject target, float time)
    {
        GameObject host = tweenEmpty;
        var tween = new LTDescr { target = target ?? host, time = time };
        tweens.Add(tween);
        return tween;
    }

    public static LTDescr delayedCall(float delayTime, Action callback)
    {
        return Add(null, delayTime).setOnComplete(callback);
    }

    public static LTDescr delayedCall(GameObject gameObject, float delayTime, Action callback)
    {
        return Add(gameObject, delayTime).setOnComplete(callback);
    }

    public static LTDescr delayedCall(GameObject gameObject, float delayTime, Action<object> callback)
    {
        return Add(gameObject, delayTime).setOnComplete(callback);
    }

    public static LTDescr move(GameObject gameObject, Vector3 to, float time)
    {
        Vector3 from = Vector3.zero;
        LTDescr tween = Add(gameObject, time);
        tween.begin = () => from = gameObject.transform.position;
        tween.apply = e => { gameObject.transform.position = from + (to - from) * e; return e; };
        return tween;
    }

    public static LTDescr scale(GameObject gameObject, Vector3 to, float time)
    {
        Vector3 from = Vector3.zero;
        LTDescr tween = Add(gameObject, time);
        tween.begin = () => from = gameObject.transform.localScale;
        tween.apply = e => { gameObject.transform.localScale = from + (to - from) * e; return e; };
        return tween;
    }

    // onUpdate receives the value between from and to.
    public static LTDescr value(GameObject gameObject, float from, float to, float time)
    {
        LTDescr tween = Add(gameObject, time);
        tween.apply = e => from + (to - from) * e;
        return tween;
    }

    public static LTDescr textAlpha(RectTransform rectTransform, float to, float time)
    {
        float from = 0f;
        Text text = rectTransform.GetComponent<Text>();
        LTDescr tween = Add(rectTransform.gameObject, time);
        tween.begin = () => from = text.color.a;
        tween.apply = e =>
        {
            Color c = text.color;
            c.a = from + (to - from) * e;
            text.color = c;
            return e;
        };
        return tween;
    }

    public static void pause(GameObject gameObject)
    {
        foreach (LTDescr tween in tweens) if (tween.target == gameObject) tween.paused = true;
    }

    public static void resume(GameObject gameObject)
    {
        foreach (LTDescr tween in tweens) if (tween.target == gameObject) tween.paused = false;
    }

    public static void cancel(GameObject gameObject, bool callOnComplete = false)
    {
        foreach (LTDescr tween in tweens.FindAll(t => t.target == gameObject))
        {
            tweens.Remove(tween);
            if (callOnComplete) tween.Complete();
        }
    }

    internal static void Update()
    {
        foreach (LTDescr tween in tweens.ToArray())
        {
            if (!tweens.Contains(tween) || tween.paused) continue;
            if (tween.target == null) { tweens.Remove(tween); continue; }
            if (!tween.Advance(tween.ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime)) continue;
            tweens.Remove(tween);
            tween.Complete();
        }
    }

    class LeanTweenUpdater : MonoBehaviour
    {
        void Update() => LeanTween.Update();
    }
}
