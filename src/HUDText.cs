/*
 * Shows floating text labels, such as damage or heal numbers, under this object and animates them
 * over time. Add takes a label from Create, which reuses a pooled entry or builds a new widget,
 * then styles and colors it and sorts the active list. Each frame Update moves, fades and scales
 * every active entry along the curves and sends expired ones back to the pool through Delete. It
 * then stacks the survivors vertically so they don't overlap.
 */
using System.Collections.Generic;
using UnityEngine;


[AddComponentMenu("NGUI/Examples/HUD Text")]
public class HUDText : MonoBehaviour {

    #region for UI
    public UIFont font, systemFont;
    public int fontSize = 20;
    public UILabel.Effect effect;
    #endregion

    #region for effects
    public float stayDuration = 1f;
    int counter = 0;
    /// <summary>
    /// Curve times are seconds since an entry's movementStart; the last key time of this,
    /// alphaCurve and scaleCurve sets how long an entry lives.
    /// </summary>
    public AnimationCurve offsetCurve = new AnimationCurve(new Keyframe(0f, 0f), new Keyframe(3f, 40f));
    public AnimationCurve alphaCurve = new AnimationCurve(new Keyframe(1f, 1f), new Keyframe(3f, 0f));
    public AnimationCurve scaleCurve = new AnimationCurve(new Keyframe(0, 0), new Keyframe(0.25f, 1f));
    public AnimationCurve critScaleCurve = new AnimationCurve(new Keyframe(0, 0), new Keyframe(0.25f, 1f));
    /// <summary>
    /// Active entries, kept sorted by movementStart; mUnused holds pooled entries whose labels are
    /// deactivated.
    /// </summary>
    List<HUDEntry> mList = new List<HUDEntry>();
    List<HUDEntry> mUnused = new List<HUDEntry>();
    public Color AddHP = Color.green;
    public Color DecHP = new Color(194 / 255f, 194 / 255f, 194 / 255f);
    public Color DecHPCrit = new Color(254 / 255f, 180 / 255f, 0 / 255f);
    public Color SkillDecHP = new Color(249 / 255f, 89 / 255f, 2 / 255f);
    public Color Miss = new Color(194 / 255f, 194 / 255f, 194 / 255f);
    public Color AddMp = new Color(194 / 255f, 194 / 255f, 194 / 255f);
    [Header("IncBuff")]
    public Color IncBuff = Color.yellow;
    [Header("DeBuff")]
    public Color DeBuff = Color.red;
    [Header("Gold")]
    public Color AddGoldColor = Color.yellow;
    #endregion

    public int NormalFontSize = 25;
    public int CritFontSize = 26;

    /// <summary>
    /// Orders entries by ascending movementStart, so the entry with the largest movementStart is
    /// last in mList.
    /// </summary>
    static int Comparison(HUDEntry a, HUDEntry b) {
        if (a.movementStart < b.movementStart) return -1;
        if (a.movementStart > b.movementStart) return 1;
        return 0;
    }

    static System.Comparison<HUDEntry> hb;
    /// <summary>
    /// Whether there are currently visible labels on the screen.
    /// </summary>

    public bool isVisible { get { return mList.Count != 0; } }

    /// <summary>
    /// Retrieves an unused label, creating a new one if necessary.
    /// </summary>

    HUDEntry Create() {
        // A reused entry keeps its earlier effect and font style and only has its font, time,
        // depth, scale and offsets reset.
        if (mUnused.Count != 0) {
            HUDEntry ent = mUnused[mUnused.Count - 1];
            mUnused.RemoveAt(mUnused.Count - 1);
            ent.label.bitmapFont = font;
            ent.time = Time.realtimeSinceStartup;
            ent.label.depth = NGUITools.CalculateNextDepth(gameObject);
            // The tiny starting scale keeps the label nearly invisible until Update applies the
            // scale curve.
            ent.label.cachedTransform.localScale = new Vector3(0.01f, 0.01f, 0.01f);
            if (ent.label.gameObject != null)
                ent.label.gameObject.SetActive(true);
            ent.offsetx = 0;
            ent.offset = 0;
            mList.Add(ent);
            return ent;
        } else {
            HUDEntry ent = new HUDEntry();
            ent.time = Time.realtimeSinceStartup;
            ent.label = NGUITools.AddWidget<UILabel>(gameObject, int.MaxValue);

            ent.label.name = counter.ToString();
            ent.label.effectStyle = effect;
            ent.label.bitmapFont = font;
            ent.label.cachedTransform.localScale = new Vector3(0.01f, 0.01f, 0.01f);
            ent.label.fontStyle = FontStyle.Bold;
            ent.label.effectColor = Color.black;
            ent.label.effectDistance = new Vector2(2f, 2f);
            mList.Add(ent);
            counter++;
            return ent;
        }
    }

    /// <summary>
    /// Removes the specified label.
    /// </summary>

    void Delete(HUDEntry ent) {
        mList.Remove(ent);
        mUnused.Add(ent);
        if (ent.label.gameObject != null)
            ent.label.gameObject.SetActive(false);
    }

    /// <summary>
    /// Create a new floating label with the specified text.
    /// </summary>

    public HUDEntry Add(object obj, float stayDuration, HeadTextColorType eColorType , bool Crit = false) {
        // Returns null while the component is disabled, so callers must check the result.
        if (!enabled) return null;

        HUDEntry ent = Create();
        ent.stay = stayDuration;
        ent.Crit = Crit;

        // For a color type with no case here the color is left as is, so a reused label keeps the
        // color it last had.
        switch (eColorType) {
            case HeadTextColorType.AddHp:
            ent.label.color = AddHP;
            break;
            case HeadTextColorType.AdMp:
            ent.label.color = AddMp;
            break;
            case HeadTextColorType.DecHp:
            ent.label.color = DecHP;
            break;
            case HeadTextColorType.DecHpCrit:
            ent.label.color = DecHPCrit;
            break;
            case HeadTextColorType.SkillDecHp:
            ent.label.color = SkillDecHP;
            break;
            case HeadTextColorType.Miss:
            ent.label.color = Miss;
            break;
        }

        ent.label.effectStyle = UILabel.Effect.Outline;
        ent.label.effectColor = Color.black;
        ent.label.width = 250;
        ent.label.applyGradient = false;

        // obj must not be null, since ToString is called on it.
        ent.label.text = obj.ToString();

        if(Crit)
            ent.label.fontSize = CritFontSize;
        else
            ent.label.fontSize = NormalFontSize;

        // Re-sorting after each add keeps the order the stacking loop in Update depends on.
        mList.Sort(Comparison);
        return ent;
    }

    /// <summary>
    /// Clear all active floating text.
    /// </summary>

    void OnDisable() {
        // Runs backwards so RemoveAt does not shift entries that are still to be visited; entries
        // whose label is already destroyed are dropped.
        for (int i = mList.Count; i > 0; ) {
            HUDEntry ent = mList[--i];
            if (ent.label != null) ent.label.enabled = false;
            else mList.RemoveAt(i);
        }
    }

    /// <summary>
    /// Update all floating text.
    /// </summary>

    void Update() {
        // Skipping the empty case also avoids reading the curve keys; each of the three curves
        // needs at least one key.
        if (mList.Count == 0) return;

        float time = Time.realtimeSinceStartup;

        Keyframe[] ox = offsetCurve.keys;
        Keyframe[] ax = alphaCurve.keys;
        Keyframe[] sx = scaleCurve.keys;

        // The last key frame is the maximum duration of the label
        float offsetDuration = ox[ox.Length - 1].time;
        float alphaDuration = ax[ax.Length - 1].time;
        float scaleDuration = sx[sx.Length - 1].time;
        // With the default curves this is max(0.25, max(3, 3)) = 3, so an entry is deleted once
        // more than 3 seconds have passed since its movementStart; critScaleCurve is not part of
        // this limit.
        float durationLimit = Mathf.Max(scaleDuration, Mathf.Max(offsetDuration, alphaDuration));

        // Iterates backwards because Delete removes the current entry from mList.
        for (int i = mList.Count; i > 0; ) {
            HUDEntry ent = mList[--i];
            float myTime = time - ent.movementStart;
            ent.offset = offsetCurve.Evaluate(myTime);
            ent.label.alpha = alphaCurve.Evaluate(myTime);
            if (ent.Crit) {
                float s = critScaleCurve.Evaluate(time - ent.time);
                // Clamping to 0.001 keeps the scale from reaching zero, or going below it when a
                // curve dips under zero.
                if (s < 0.0010f) s = 0.001f;
                ent.label.cachedTransform.localScale = new Vector3(s, s, s);
            }
            else {
                float s = scaleCurve.Evaluate(time - ent.time);
                if (s < 0.0010f) s = 0.001f;
                ent.label.cachedTransform.localScale = new Vector3(s, s, s);
            }
            if (myTime > durationLimit)
            {
                Delete(ent);
            } else {
                ent.label.enabled = true;
            }
        }

        float y = 0f;
        // Starts from the end of the list, so the entry with the largest movementStart sits
        // lowest. For example, with font size 25 at scale 1, a first entry with offset 10 is
        // placed at y 10 and y grows to 35. A next entry with offset 5 then goes to max(35, 5) =
        // 35.
        for (int i = mList.Count; i > 0; ) {
            HUDEntry ent = mList[--i];
            y = Mathf.Max(y, ent.offset);
            ent.label.cachedTransform.localPosition = new Vector3(ent.offsetx, y, 0f);
            // At scale 1 this adds the label's font size to the stack height, and at 0.001 nothing.
            y += Mathf.Round(ent.label.cachedTransform.localScale.y * ent.label.fontSize);
        }
    }
}
