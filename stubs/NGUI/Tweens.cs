// NGUI replacement: tweens that do the work. While enabled, each Update moves tweenFactor on by
// deltaTime / duration and applies the blend of from and to; at 1 the tween disables itself.
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
    public float duration = 1;
    public float tweenFactor;

    /// <summary>
    /// Plays once and then stops. NGUI's UITweener also has a start delay, Loop and PingPong styles
    /// and finish callbacks, none of which this stub has.
    /// </summary>
    void Update()
    {
        tweenFactor = Mathf.Clamp01(tweenFactor + (duration > 0 ? Time.deltaTime / duration : 1));
        Apply(tweenFactor);
        if (tweenFactor >= 1) enabled = false;
    }

    protected abstract void Apply(float factor);

    protected static T Begin<T>(GameObject go, float duration) where T : UITweener
    {
        T tween = go.GetComponent<T>() ?? go.AddComponent<T>();
        tween.duration = duration;
        tween.tweenFactor = 0;
        tween.enabled = true;
        return tween;
    }
}

public class TweenPosition : UITweener
{
    public Vector3 from, to;
    protected override void Apply(float f) { transform.localPosition = Vector3.Lerp(from, to, f); }
    public static TweenPosition Begin(GameObject go, float duration, Vector3 pos)
    {
        var t = Begin<TweenPosition>(go, duration);
        t.from = go.transform.localPosition;
        t.to = pos;
        return t;
    }
}

public class TweenScale : UITweener
{
    public Vector3 from = Vector3.one, to = Vector3.one;
    protected override void Apply(float f) { transform.localScale = Vector3.Lerp(from, to, f); }
}

public class TweenRotation : UITweener
{
    public Vector3 from, to;
    protected override void Apply(float f) { transform.eulerAngles = Vector3.Lerp(from, to, f); }
}

public class TweenColor : UITweener
{
    public Color from = Color.white, to = Color.white;
    Color value
    {
        get
        {
            var w = GetComponent<UIWidget>();
            if (w != null) return w.color;
            var s = GetComponent<SpriteRenderer>();
            return s != null ? s.color : Color.white;
        }
        set
        {
            var w = GetComponent<UIWidget>();
            if (w != null) w.color = value;
            var s = GetComponent<SpriteRenderer>();
            if (s != null) s.color = value;
        }
    }
    protected override void Apply(float f) { value = Color.Lerp(from, to, f); }
    public static TweenColor Begin(GameObject go, float duration, Color color)
    {
        var t = Begin<TweenColor>(go, duration);
        t.from = t.value;
        t.to = color;
        return t;
    }
}
