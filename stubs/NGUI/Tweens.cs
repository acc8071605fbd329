// Stand-in for NGUI's tweens (UITweener, TweenAlpha/Position/Rotation/Scale) and EventDelegate. A tween
// advances each frame with the engine's Time from its factor 0 to 1 (or back when played in reverse),
// after its delay, over its duration; Once stops at the end, disables itself and calls onFinished, Loop
// starts again, PingPong turns round. The value is a linear blend of from and to.
using System;
using System.Collections.Generic;
using UnityEngine;

public class EventDelegate
{
    public delegate void Callback();

    readonly Callback mCallback;

    public EventDelegate(Callback call) { mCallback = call; }

    public bool isValid => mCallback != null;

    public bool Execute()
    {
        if (mCallback == null) return false;
        mCallback();
        return true;
    }

    public static EventDelegate Add(List<EventDelegate> list, Callback callback)
    {
        foreach (EventDelegate d in list) if (d != null && d.mCallback == callback) return d;
        var del = new EventDelegate(callback);
        list.Add(del);
        return del;
    }

    public static void Set(List<EventDelegate> list, EventDelegate del)
    {
        list.Clear();
        list.Add(del);
    }

    public static void Execute(List<EventDelegate> list)
    {
        foreach (EventDelegate d in list.ToArray()) d?.Execute();
    }
}

public abstract class UITweener : MonoBehaviour
{
    public enum Style { Once, Loop, PingPong }

    /// <summary>The tween whose onFinished delegates are running.</summary>
    public static UITweener current;

    public Style style = Style.Once;
    public bool ignoreTimeScale = true;
    public float delay = 0f;
    public float duration = 1f;
    public List<EventDelegate> onFinished = new List<EventDelegate>();

    bool mStarted;
    float mStartTime, mDuration, mAmountPerDelta = 1000f, mFactor;

    /// <summary>Factor change per second: 1/duration, negative while playing in reverse.</summary>
    public float amountPerDelta
    {
        get
        {
            if (duration == 0f) return 1000f;
            if (mDuration != duration)
            {
                mDuration = duration;
                mAmountPerDelta = Mathf.Abs(1f / duration) * Mathf.Sign(mAmountPerDelta);
            }
            return mAmountPerDelta;
        }
    }

    public float tweenFactor { get => mFactor; set => mFactor = Mathf.Clamp01(value); }

    protected virtual void Start() { DoUpdate(); }

    protected void Update() { DoUpdate(); }

    void DoUpdate()
    {
        float delta = ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime;
        float time = ignoreTimeScale ? Time.unscaledTime : Time.time;
        if (!mStarted)
        {
            delta = 0f;
            mStarted = true;
            mStartTime = time + delay;
        }
        if (time < mStartTime) return;

        mFactor += duration == 0f ? 1f : amountPerDelta * delta;
        if (style == Style.Loop)
        {
            if (mFactor > 1f) mFactor -= Mathf.Floor(mFactor);
        }
        else if (style == Style.PingPong)
        {
            if (mFactor > 1f)
            {
                mFactor = 1f - (mFactor - Mathf.Floor(mFactor));
                mAmountPerDelta = -mAmountPerDelta;
            }
            else if (mFactor < 0f)
            {
                mFactor = -mFactor;
                mFactor -= Mathf.Floor(mFactor);
                mAmountPerDelta = -mAmountPerDelta;
            }
        }

        if (style == Style.Once && (duration == 0f || mFactor > 1f || mFactor < 0f))
        {
            mFactor = Mathf.Clamp01(mFactor);
            Sample(mFactor, true);
            enabled = false;
            UITweener before = current;
            current = this;
            try { EventDelegate.Execute(onFinished); }
            finally { current = before; }
        }
        else Sample(mFactor, false);
    }

    public void Sample(float factor, bool isFinished) { OnUpdate(Mathf.Clamp01(factor), isFinished); }

    protected abstract void OnUpdate(float factor, bool isFinished);

    public void PlayForward() { Play(true); }
    public void PlayReverse() { Play(false); }

    public void Play(bool forward)
    {
        mAmountPerDelta = Mathf.Abs(amountPerDelta);
        if (!forward) mAmountPerDelta = -mAmountPerDelta;
        if (!enabled)
        {
            enabled = true;
            mStarted = false;
        }
        DoUpdate();
    }

    /// <summary>Back to the start of the current direction (factor 0 forward, 1 in reverse).</summary>
    public void ResetToBeginning()
    {
        mStarted = false;
        mFactor = amountPerDelta < 0f ? 1f : 0f;
        Sample(mFactor, false);
    }

    /// <summary>Jumps to a factor and shows the value there.</summary>
    public void SetTweenFactor(float factor)
    {
        tweenFactor = factor;
        Sample(mFactor, false);
    }

    public void SetOnFinished(EventDelegate del) { EventDelegate.Set(onFinished, del); }
    public void SetOnFinished(EventDelegate.Callback del) { EventDelegate.Set(onFinished, new EventDelegate(del)); }
}

/// <summary>Tweens the alpha of the widget or panel on the object (or below it).</summary>
public class TweenAlpha : UITweener
{
    public float from = 1f;
    public float to = 1f;

    UIRect mRect;

    public float value
    {
        get { Cache(); return mRect != null ? mRect.alpha : 1f; }
        set { Cache(); if (mRect != null) mRect.alpha = value; }
    }

    void Cache()
    {
        if (mRect == null) mRect = GetComponent<UIRect>() ?? GetComponentInChildren<UIRect>();
    }

    protected override void OnUpdate(float factor, bool isFinished) { value = Mathf.LerpUnclamped(from, to, factor); }
}

/// <summary>Tweens the local (or world) position.</summary>
public class TweenPosition : UITweener
{
    public Vector3 from;
    public Vector3 to;
    public bool worldSpace = false;

    public Vector3 value
    {
        get => worldSpace ? transform.position : transform.localPosition;
        set { if (worldSpace) transform.position = value; else transform.localPosition = value; }
    }

    protected override void OnUpdate(float factor, bool isFinished) { value = Vector3.LerpUnclamped(from, to, factor); }
}

/// <summary>Tweens the local rotation through Euler angles.</summary>
public class TweenRotation : UITweener
{
    public Vector3 from;
    public Vector3 to;

    public Quaternion value { get => transform.localRotation; set => transform.localRotation = value; }

    protected override void OnUpdate(float factor, bool isFinished)
    {
        value = Quaternion.Euler(Vector3.LerpUnclamped(from, to, factor));
    }
}

/// <summary>Tweens the local scale.</summary>
public class TweenScale : UITweener
{
    public Vector3 from = Vector3.one;
    public Vector3 to = Vector3.one;

    public Vector3 value { get => transform.localScale; set => transform.localScale = value; }

    protected override void OnUpdate(float factor, bool isFinished) { value = Vector3.LerpUnclamped(from, to, factor); }
}
