// Stand-in for NGUI UITweener (plain: advances by unscaled delta time in Update, samples, then runs onFinished).
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Moves a factor between 0 and 1 over duration, after delay, and hands the curve's value to
/// OnUpdate.
/// </summary>
public abstract class UITweener : MonoBehaviour
{
    public enum Style { Once, Loop, PingPong }

    public static UITweener current;

    public Style style;
    public float delay;
    public float duration = 1f;
    public AnimationCurve animationCurve = new AnimationCurve(new Keyframe(0f, 0f), new Keyframe(1f, 1f));
    public List<EventDelegate> onFinished = new List<EventDelegate>();

    float mFactor, mWait;
    int mDir = 1;
    bool mStarted;

    public float tweenFactor { get => mFactor; set => mFactor = Mathf.Clamp01(value); }

    void Update()
    {
        if (!mStarted) { mStarted = true; mWait = delay; }
        // Always uses unscaled time, while NGUI uses unscaled time only when its ignoreTimeScale
        // flag is set.
        float dt = Time.unscaledDeltaTime;
        if (mWait > 0f) { mWait -= dt; return; }
        mFactor += (duration > 0f ? dt / duration : 1f) * mDir;
        if (style == Style.Loop && mFactor > 1f) mFactor -= Mathf.Floor(mFactor);
        else if (style == Style.PingPong && (mFactor > 1f || mFactor < 0f))
        {
            mFactor = mFactor > 1f ? 2f - mFactor : -mFactor;
            mDir = -mDir;
        }
        if (style == Style.Once && (mDir > 0 ? mFactor >= 1f : mFactor <= 0f))
        {
            mFactor = Mathf.Clamp01(mFactor);
            Sample(mFactor, true);
            enabled = false;
            if (current != null) return;
            current = this;
            try { EventDelegate.Execute(onFinished); }
            finally { current = null; }
        }
        else Sample(mFactor, false);
    }

    public void Sample(float factor, bool isFinished) { factor = Mathf.Clamp01(factor); OnUpdate(animationCurve != null ? animationCurve.Evaluate(factor) : factor, isFinished); }

    protected abstract void OnUpdate(float factor, bool isFinished);

    public void Play(bool forward)
    {
        mDir = forward ? 1 : -1;
        if (!enabled) { enabled = true; mStarted = false; }
    }

    public void PlayForward() { Play(true); }
    public void PlayReverse() { Play(false); }

    public void ResetToBeginning()
    {
        mStarted = false;
        mFactor = mDir < 0 ? 1f : 0f;
        Sample(mFactor, false);
    }

    public void SetOnFinished(EventDelegate.Callback del) { EventDelegate.Set(onFinished, del); }
    public void AddOnFinished(EventDelegate.Callback del) { EventDelegate.Add(onFinished, del); }

    public static T Begin<T>(GameObject go, float duration) where T : UITweener
    {
        T comp = go.GetComponent<T>();
        if (comp == null) comp = go.AddComponent<T>();
        comp.mStarted = false;
        comp.duration = duration;
        comp.mFactor = 0f;
        comp.mDir = 1;
        comp.style = Style.Once;
        comp.enabled = true;
        return comp;
    }

    protected T Finish<T>(float duration) where T : UITweener
    {
        if (duration <= 0f) { Sample(1f, true); enabled = false; }
        return (T)this;
    }
}
