// Stands in for NGUI's tweens: from/to over duration after delay, in unscaled time unless ignoreTimeScale is false.
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
    public enum Style { Once, Loop, PingPong }
    public AnimationCurve animationCurve = new AnimationCurve(new Keyframe(0f, 0f, 0f, 1f), new Keyframe(1f, 1f, 1f, 0f));
    public Style style;
    public bool ignoreTimeScale = true;
    public float delay, duration = 1f;
    bool mStarted;
    float mFactor, mWait, mDir = 1f;

    public void Update()
    {
        float delta = ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime;
        if (!mStarted) { delta = 0f; mStarted = true; mWait = delay; }
        if (mWait > 0f)
        {
            mWait -= delta;
            if (mWait > 0f) return;
            delta = -mWait;
            mWait = 0f;
        }
        mFactor += duration > 0f ? mDir * delta / duration : mDir;
        if (style == Style.Loop && (mFactor > 1f || mFactor < 0f)) mFactor -= Mathf.Floor(mFactor);
        else if (style == Style.PingPong && (mFactor > 1f || mFactor < 0f))
        {
            mFactor = mFactor > 1f ? 1f - (mFactor - Mathf.Floor(mFactor)) : -mFactor - Mathf.Floor(-mFactor);
            mDir = -mDir;
        }
        // A finished Once tween is only disabled in this stub; NGUI also calls the tween's
        // onFinished delegates at this point.
        if (style == Style.Once && (duration <= 0f || mFactor > 1f || mFactor < 0f))
        {
            mFactor = Mathf.Clamp01(mFactor);
            Sample(mFactor);
            enabled = false;
        }
        else Sample(mFactor);
    }

    void Sample(float f)
    {
        OnUpdate(animationCurve != null && animationCurve.keys.Length > 0 ? animationCurve.Evaluate(f) : f);
    }

    protected abstract void OnUpdate(float f);

    public void ResetToBeginning()
    {
        mStarted = false;
        mFactor = mDir < 0f ? 1f : 0f;
        Sample(mFactor);
    }

    public void PlayForward() { Play(true); }

    public void Play(bool forward)
    {
        mDir = forward ? 1f : -1f;
        enabled = true;
        Update();
    }
}

public class TweenPosition : UITweener
{
    public Vector3 from, to;
    protected override void OnUpdate(float f) { transform.localPosition = from * (1f - f) + to * f; }
}

public class TweenScale : UITweener
{
    public Vector3 from = Vector3.one, to = Vector3.one;
    protected override void OnUpdate(float f) { transform.localScale = from * (1f - f) + to * f; }
}

public class TweenRotation : UITweener
{
    public Vector3 from, to;
    protected override void OnUpdate(float f) { transform.localRotation = Quaternion.Euler(from * (1f - f) + to * f); }
}

public class TweenAlpha : UITweener
{
    public float from = 1f, to = 1f;

    // The UIRect on this object, else the first one below it (as NGUI does).
    protected override void OnUpdate(float f)
    {
        UIRect r = GetComponent<UIRect>();
        if (r == null)
        {
            UIRect[] rs = transform.GetComponentsInChildren<UIRect>();
            if (rs.Length > 0) r = rs[0];
        }
        if (r != null) r.alpha = Mathf.Lerp(from, to, f);
    }
}

public class TweenColor : UITweener
{
    public Color from = Color.white, to = Color.white;
    /// <summary>
    /// Only a UIWidget on this object is tinted in this stub; NGUI's TweenColor also colours a
    /// sprite renderer, light or material.
    /// </summary>
    protected override void OnUpdate(float f)
    {
        UIWidget w = GetComponent<UIWidget>();
        if (w != null) w.color = Color.Lerp(from, to, f);
    }
}
