/*
 * Shows floating text and a top banner on a tip panel reached through one lazily created instance.
 * Open asks PanelManager for the tip panel, and Awake caches the hidden word_item template and
 * hides the banner. Pop clones the template for each message, while ShowTopTip reuses the single
 * banner node. Destroy clears the template, so the next Pop opens the panel again.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 飘字UI
/// </summary>
public class PopWordUI : UILogicBase
{
    private static PopWordUI _instance;
    public static PopWordUI Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new PopWordUI();
            }
            return _instance;
        }
    }

    /// <summary>
    /// Template for floating words; it is null until Awake runs and again after Destroy, and Pop
    /// uses that null as the sign to open the panel.
    /// </summary>
    private GameObject itemObj = null;
    public void Open()
    {
        PanelManager.Instance.CreateTipPanel(EUILogicType.PopWordUI, null);
    }

    public override void Awake(UIMonoBehaviourBase uibase)
    {
        base.Awake(uibase);
        itemObj = transform.Find("word_item").gameObject;
        itemObj.SetActive(false);
        transform.Find("topTip/info").gameObject.SetActive(false);
    }

    public void Pop(string info)
    {
        Pop(info, Color.white);
    }

    /// <summary>
    /// 显示顶部信息
    /// </summary>
    /// <param name="info"></param>
    public void ShowTopTip(string info)
    {
        transform.Find("topTip/info").gameObject.SetActive(true);
        // The banner is put back at y 205 on every call, so showing it again restarts its slide
        // down to y -105.
        transform.Find("topTip/info").localPosition = new Vector3(0, 205, 0);//初始位置
        transform.Find("topTip/info/Label").gameObject.GetComponent<UILabel>().text = info;
        TweenPosition tp = transform.Find("topTip/info").gameObject.GetComponent<TweenPosition>();
        tp.from = new Vector3(0, 205, 0);
        tp.to = new Vector3(0, -105, 0);//下滑停止位置
        tp.ResetToBeginning();
        tp.PlayForward();
        // After 2.5 seconds the same tween is set up again to slide from the rest point at y -105
        // up to y 405.
        Singleton<TimerManager>.Instance.Schedule(2.5f, (timer) =>
        {
            Singleton<TimerManager>.Instance.Dispose(timer.onTimerTick);
            TweenPosition tp2 = transform.Find("topTip/info").gameObject.GetComponent<TweenPosition>();
            tp2.to = new Vector3(0, 405, 0);//上滑停止位置
            tp2.from = new Vector3(0, -105, 0);
            tp2.ResetToBeginning();
            tp2.PlayForward();
        }, true);
    }

    public void Pop(string info, Color color)
    {
        if (itemObj == null)
        {
            // Only the panel is requested here, so the info of this call is not shown; calls made
            // after Awake show their text.
            Open();
            return;
        }
        // Each message gets its own clone, so several words can float at once, each rising 300
        // units from the origin while growing from 0.6 to full scale and fading from alpha 1 to 0.
        GameObject obj = GameObject.Instantiate(itemObj);
        obj.transform.parent = this.transform;
        obj.transform.localPosition = Vector3.zero;
        obj.transform.localScale = Vector3.one;
        obj.SetActive(true);
      
        TweenPosition tp = obj.GetComponent<TweenPosition>();
        tp.from = Vector3.zero;
        tp.to = new Vector3(0, 300, 0);
        tp.ResetToBeginning();
        tp.PlayForward();

        TweenScale ts = obj.GetComponent<TweenScale>();
        ts.from = new Vector3(0.6f, 0.6f, 1);
        ts.to = Vector3.one;
        ts.ResetToBeginning();
        ts.PlayForward();

        TweenAlpha ta = obj.GetComponent<TweenAlpha>();
        ta.from = 1;
        ta.to = 0;
        ta.ResetToBeginning();
        ta.PlayForward();

        UILabel label = obj.GetComponent<UILabel>();
        label.text = info;
        label.color = color;

        // Each clone is destroyed 4 seconds after it is created, whatever the tween durations are.
        GameObject.Destroy(obj, 4f);
    }

    public override void Destroy()
    {
        itemObj = null;
    }
}
