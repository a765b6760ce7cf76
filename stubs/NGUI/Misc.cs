// Stands in for NGUI's controls, grid, sprite animation, event listener and NGUITools.
using UnityEngine;

public class UISlider : MonoBehaviour
{
    float mValue = 1f;
    public float value { get { return mValue; } set { mValue = Mathf.Clamp01(value); } }
}

public class UIInput : MonoBehaviour
{
    public string value = "";
}

public class UIButton : MonoBehaviour
{
    public bool isEnabled = true;
}

public class UIEventListener : MonoBehaviour
{
    public delegate void VoidDelegate(GameObject go);
    public VoidDelegate onClick;

    public static UIEventListener Get(GameObject go)
    {
        UIEventListener l = go.GetComponent<UIEventListener>();
        return l != null ? l : go.AddComponent<UIEventListener>();
    }

    // What a touch on the object calls; a UIButton with isEnabled false takes no clicks, as in NGUI.
    public void OnClick()
    {
        UIButton b = GetComponent<UIButton>();
        if (onClick != null && (b == null || b.isEnabled)) onClick(gameObject);
    }
}

public class UIGrid : MonoBehaviour
{
    public float cellWidth = 200f, cellHeight = 200f;
    public int maxPerLine;
    public bool repositionNow;

    public void Start() { Reposition(); }

    public void Update()
    {
        if (!repositionNow) return;
        repositionNow = false;
        Reposition();
    }

    // Active direct children in order, cell by cell, maxPerLine to a line (0: one line).
    public void Reposition()
    {
        int x = 0, y = 0;
        foreach (Transform t in transform.GetComponentsInChildren<Transform>())
        {
            if (t.parent != transform) continue;
            float z = t.localPosition.z;
            t.localPosition = new Vector3(cellWidth * x, -cellHeight * y, z);
            if (++x >= maxPerLine && maxPerLine > 0) { x = 0; ++y; }
        }
    }
}

// Steps `frames` frames at framesPerSecond of unscaled time; not looping, it stops after the last one.
// On a UISprite with a namePrefix the sprite name becomes namePrefix + frame index.
public class UISpriteAnimation : MonoBehaviour
{
    public int framesPerSecond = 30, frames;
    public string namePrefix = "";
    public bool loop = true;
    bool mActive = true;
    int mIndex;
    float mDelta;

    public bool isPlaying { get { return mActive; } }

    public void Update()
    {
        if (!mActive || frames < 2 || framesPerSecond <= 0) return;
        mDelta += Time.unscaledDeltaTime;
        float rate = 1f / framesPerSecond;
        while (rate < mDelta && mActive)
        {
            mDelta -= rate;
            if (++mIndex >= frames) { mIndex = 0; mActive = loop; }
            if (mActive) ShowFrame();
        }
    }

    void ShowFrame()
    {
        UISprite s = GetComponent<UISprite>();
        if (s != null && namePrefix.Length > 0) s.spriteName = namePrefix + mIndex;
    }

    public void Play() { mActive = true; }
    public void Pause() { mActive = false; }

    public void ResetToBeginning()
    {
        mActive = true;
        mIndex = 0;
        mDelta = 0f;
        ShowFrame();
    }
}

public static class NGUITools
{
    // A new child "Label"/"Sprite"/... of go with a T at the given depth (int.MaxValue: above go's widgets).
    public static T AddWidget<T>(GameObject go, int depth = int.MaxValue) where T : UIWidget
    {
        if (depth == int.MaxValue) depth = CalculateNextDepth(go);
        string n = typeof(T).Name;
        GameObject child = new GameObject(n.StartsWith("UI") ? n.Substring(2) : n);
        Transform t = child.transform;
        t.parent = go.transform;
        t.localPosition = Vector3.zero;
        t.localRotation = Quaternion.identity;
        t.localScale = Vector3.one;
        T w = child.AddComponent<T>();
        w.depth = depth;
        return w;
    }

    public static int CalculateNextDepth(GameObject go)
    {
        if (go == null) return 0;
        int depth = -1;
        foreach (UIWidget w in go.transform.GetComponentsInChildren<UIWidget>()) depth = Mathf.Max(depth, w.depth);
        return depth + 1;
    }
}
