/*
 * Drives the game's panels and purchase manager in-process on the scene that SceneTest resets,
 * then checks the results through scene objects found by path. Ui resolves a "Root/child/path"
 * string by matching the root name among EngineHost.Roots and then finding the rest under it.
 * Ui.Click asserts that the target is active, fires its UIEventListener and steps the host once.
 * The tests call a panel's public method, step or run the host so game time passes, and then read
 * labels, activity, transforms or the collected log.
 */
using Purchase;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

/// <summary>Finds, reads and clicks objects of the scene as the Player does, by root name and path.</summary>
static class Ui
{
    public static GameObject Go(string path)
    {
        // A count of 2 keeps everything after the first slash as one child path:
        // "UIRoot/TipLayer/PopWordUI" gives "UIRoot" and "TipLayer/PopWordUI".
        var p = path.Split('/', 2);
        var t = EngineHost.Roots.FirstOrDefault(r => r.name == p[0])?.transform;
        // Yields null when the root or the child is missing, and the root itself when the path has
        // no slash.
        return (p.Length > 1 ? t?.Find(p[1]) : t)?.gameObject;
    }
    /// <summary>
    /// An object that exists but is inactive, or sits under an inactive parent, counts as not
    /// shown.
    /// </summary>
    public static bool Shown(string path) { var g = Go(path); return g != null && g.activeInHierarchy; }
    public static string Text(string path) => Go(path).GetComponent<UILabel>().text;
    public static void Click(string path)
    {
        // Asserting first turns a click on a hidden or missing object into a failure that names
        // the path, rather than a null reference on the next line.
        Assert.True(Shown(path), path);
        Go(path).GetComponent<UIEventListener>().OnClick();
        // One step lets the click handler's effects appear before the caller's next check.
        EngineHost.Step();
    }
}

/// <summary>Public calls of the game's panels and of the purchase manager, made as their callers make them.</summary>
public class CallTests : SceneTest
{
    /// <summary>
    /// Scene paths of the wait panel, the pop-word layer and the message box, shared by several
    /// tests.
    /// </summary>
    const string Wait = "UIRoot/WaitLoadingUI", Pop = "UIRoot/TipLayer/PopWordUI", Box = "UIRoot/MessageBoxUI";

    // The only test that makes a PurchaseManager: its "inited" flag is static (see the report).
    [Fact]
    public void PurchaseIsRefusedRestoresNothingAndCompletesWhenPaid()
    {
        var log = new List<string>();
        // Every engine log line is collected here; the finally block unsubscribes so later tests
        // do not keep appending to this list.
        EngineHost.Log += log.Add;
        try
        {
            Language.Init();
            PopWordUI.Instance.Open();
            var store = new GameObject("AppMain").AddComponent<PurchaseManager>();
            EngineHost.Step();

            // The wait panel shows at once, and only the next step brings the refusal, which hides
            // it and pops a red failure word.
            store.OnPurchase(0);
            Assert.True(Ui.Shown(Wait));
            EngineHost.Step();
            Assert.False(Ui.Shown(Wait));
            var word = Ui.Go(Pop + "/word_item(Clone)").GetComponent<UILabel>();
            Assert.Equal("购买失败", word.text);
            Assert.Equal(Color.red, word.color);

            // Restoring must log that it continues and must not log a charge success.
            store.RestorePurchases();
            EngineHost.Run(0.1f);
            Assert.Contains(log, l => l.StartsWith("RestorePurchases continuing: True"));
            Assert.DoesNotContain(log, l => l.StartsWith("TD charge success"));

            // The wait panel is shown by hand so that the paid path is seen hiding it.
            WaitLoadingUI.Instance.Show();
            Assert.Equal(PurchaseProcessingResult.Complete, StoreTestHooks.Pay("com.pelnotix.random.18yuan"));
            Assert.False(Ui.Shown(Wait));
            // String concatenation appends the int, so the expected line is the device identifier
            // followed by "1".
            Assert.Contains("TD charge success: " + SystemInfo.deviceUniqueIdentifier + 1, log);
        }
        finally { EngineHost.Log -= log.Add; }
    }

    [Fact]
    public void MessageBoxTipClosesBeforeItsCallbackAndConfirmAnswers()
    {
        // Receives one bool per confirm-box answer, in order: cancel adds false and confirm adds
        // true.
        var answers = new List<bool>();
        // The tip's callback opens a confirm box: OK must close the tip first, or it closes the new box.
        MessageBoxUI.Instance.OpenMassageTip("hello", () => MessageBoxUI.Instance.OpenMassageConfim("sure?", answers.Add));
        EngineHost.Step();
        Assert.Equal("hello", Ui.Text(Box + "/infoLabel"));
        Assert.False(Ui.Shown(Box + "/ButtonConfim"));
        Ui.Click(Box + "/ButtonOK/Button");

        Assert.Equal("sure?", Ui.Text(Box + "/infoLabel"));
        Assert.False(Ui.Shown(Box + "/ButtonOK"));
        Ui.Click(Box + "/ButtonCancle/Button");
        // Null, not merely hidden: answering destroys the box.
        Assert.Null(Ui.Go(Box));

        MessageBoxUI.Instance.OpenMassageConfim("again?", answers.Add);
        EngineHost.Step();
        Ui.Click(Box + "/ButtonConfim/Button");
        Assert.Null(Ui.Go(Box));
        Assert.Equal(new[] { false, true }, answers);
    }

    [Fact]
    public void PopWordFloatsUpFadesAndGoesAndTopTipSlidesDownThenUp()
    {
        // The first Pop creates the panel, which only shows after a step.
        PopWordUI.Instance.Pop("first");
        EngineHost.Step();
        Assert.True(Ui.Shown(Pop));
        PopWordUI.Instance.Pop("+5", Color.green);
        var word = Ui.Go(Pop + "/word_item(Clone)");
        var label = word.GetComponent<UILabel>();
        Assert.Equal("+5", label.text);
        Assert.Equal(Color.green, label.color);
        // The word starts at scale 0.6; after 2 s it has risen to y 300 at full scale and is
        // partly faded.
        Assert.Equal(0.6f, word.transform.localScale.x, 2);
        EngineHost.Run(2);
        Assert.Equal(300, word.transform.localPosition.y, 0);
        Assert.Equal(1, word.transform.localScale.x, 2);
        Assert.InRange(label.alpha, 0.1f, 0.9f);
        EngineHost.Run(2.1f);
        // Unity's overloaded == reports a destroyed object as null, which Assert.Null would not
        // detect on the still-live C# reference.
        Assert.True(word == null);

        PopWordUI.Instance.ShowTopTip("news");
        // The tip slides down to y -105 within 1 s and back up to y 405 by 3 s.
        var tip = Ui.Go(Pop + "/topTip/info").transform;
        EngineHost.Run(1);
        Assert.Equal("news", Ui.Text(Pop + "/topTip/info/Label"));
        Assert.Equal(-105, tip.localPosition.y, 0);
        EngineHost.Run(2);
        Assert.Equal(405, tip.localPosition.y, 0);
    }

    [Fact]
    public void WaitLoadingShowsHidesAndStartsHiddenWhenHiddenBeforeItWakes()
    {
        var wait = WaitLoadingUI.Instance;
        // Show then Hide before any step: after the step the panel exists but is inactive.
        wait.Show();
        wait.Hide();
        EngineHost.Step();
        Assert.NotNull(Ui.Go(Wait));
        Assert.False(Ui.Shown(Wait));
        wait.Show();
        Assert.True(Ui.Shown(Wait));
        wait.Hide();
        Assert.False(Ui.Shown(Wait));
        wait.CloseUI();
    }

    [Fact]
    public void ChangeDayEffectFadesInFadesOutAndCloses()
    {
        // With a 1 s duration, the panel is fully opaque at 0.5 s and the sprite is fully faded by
        // 1.04 s, yet the panel is only destroyed by 1.14 s.
        ChangeDayEffectUI.Instance.Open(1f);
        EngineHost.Step();
        var panel = Ui.Go("UIRoot/ChangeDayEffectUI");
        var sprite = Ui.Go("UIRoot/ChangeDayEffectUI/Sprite").GetComponent<UISprite>();
        EngineHost.Run(0.5f);
        Assert.Equal(1, panel.GetComponent<UIPanel>().alpha, 2);
        Assert.Equal(1, sprite.alpha, 2);
        EngineHost.Run(0.54f);
        Assert.Equal(0, sprite.alpha, 2);
        Assert.True(panel != null);
        EngineHost.Run(0.1f);
        Assert.True(panel == null);
    }

    [Fact]
    public void ChangeDayEffectLastsHalfASecondAtLeast()
    {
        // A 0.2 s request still lasts past 0.5 s and is gone by 0.7 s.
        ChangeDayEffectUI.Instance.Open(0.2f);
        EngineHost.Run(0.5f);
        Assert.NotNull(Ui.Go("UIRoot/ChangeDayEffectUI"));
        EngineHost.Run(0.2f);
        Assert.Null(Ui.Go("UIRoot/ChangeDayEffectUI"));
    }

    [Fact]
    public void LoadingProgressGmButtonsSettingsAndStartPanelsWork()
    {
        PanelManager.Instance.CreatePanel(EUILogicType.LoadingUI);
        GMUI.Instance.Open();
        GameSetUI.Instance.Open();
        StartGameUI.Instance.Open();
        EngineHost.Step();

        // The progress event's value goes straight to the loading panel's slider.
        Singleton<GameEventMgr>.Instance.DispatchEvent(GlobalVariable.Event_LoadingProgressbar, 0.75f);
        Assert.Equal(0.75f, Ui.Go("UIRoot/LoadingUI/BottomAnchor/ProgressBar").GetComponent<UISlider>().value);

        const string gm = "UIRoot/TipLayer/GMUI";
        Assert.False(Ui.Shown(gm + "/UI"));
        Ui.Click(gm + "/BtnOpenGM");
        Assert.True(Ui.Shown(gm + "/UI"));
        Ui.Click(gm + "/UI/item/Button");
        Ui.Click(gm + "/UI/closebtn");
        Assert.False(Ui.Shown(gm + "/UI"));

        Assert.Same(Ui.Go("UIRoot/GameSetUI"), GameSetUI.Instance.gameObject);
        Assert.Same(Ui.Go("UIRoot/StartGameUI"), StartGameUI.Instance.gameObject);
        foreach (UILogicBase ui in new UILogicBase[] { LoadingUI.Instance, GMUI.Instance, GameSetUI.Instance, StartGameUI.Instance })
            ui.CloseUI();
        EngineHost.Step();
        // Enumerating a Transform yields its children, so TipLayer must be the only child left
        // under UIRoot after the four closes.
        Assert.DoesNotContain(Ui.Go("UIRoot").transform.Cast<Transform>(), t => t.name != "TipLayer");
    }
}
