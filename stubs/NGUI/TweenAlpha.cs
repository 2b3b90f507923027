// Stand-in for NGUI TweenAlpha (fades the alpha of the widget or panel on its GameObject).
using UnityEngine;

public class TweenAlpha : UITweener
{
    public float from = 1f, to = 1f;

    public float value
    {
        get
        {
            var w = GetComponent<UIWidget>();
            if (w != null) return w.alpha;
            var p = GetComponent<UIPanel>();
            return p != null ? p.alpha : 1f;
        }
        set
        {
            // Sets widget and panel alike; NGUI drives just the one UIRect it caches.
            var w = GetComponent<UIWidget>();
            if (w != null) w.alpha = value;
            var p = GetComponent<UIPanel>();
            if (p != null) p.alpha = value;
        }
    }

    protected override void OnUpdate(float f, bool isFinished) { value = Mathf.Lerp(from, to, f); }

    public static TweenAlpha Begin(GameObject go, float duration, float alpha)
    {
        var comp = Begin<TweenAlpha>(go, duration);
        comp.from = comp.value;
        comp.to = alpha;
        return comp.Finish<TweenAlpha>(duration);
    }
}
