/*
 * Drives single game components directly, without the login flow, and checks what a caller sees.
 * Each test builds objects or calls shared singletons, then moves time with EngineHost.Step or
 * EngineHost.Run before asserting. Gold in PlayerData and the level in LevelManager are shared by
 * all tests, so the tests set gold to a known amount first and put the level back afterwards. The
 * UITools test points EngineHost.ResourcesPath at a scratch folder and restores it in a finally
 * block, so a failed assert cannot leak the folder into later tests.
 */
using UnityEngine;
using Xunit;

/// <summary>Cards and the components nothing in the game opens, set up as a caller would.</summary>
public class ComponentTests : SceneTest
{
    /// <summary>
    /// Empties the balance by spending all of it, then adds the target. A test therefore starts
    /// from an exact amount whatever earlier tests left behind: with 40 held, spend 40 to reach 0,
    /// then add 15 to reach 15.
    /// </summary>
    static void SetGold(int gold)
    {
        PlayerData.Instance.CostGoldOK(PlayerData.Instance.GetgoldNum());
        PlayerData.Instance.AddGold(gold);
    }

    [Fact]
    public void CardIsMadeChargesTenGoldAndIsRemoved()
    {
        SetGold(15);
        var card = CardManager.Instance.CreateCard(new Vector3(5, 5, 0));
        Assert.Contains(card, CardManager.Instance.CardList);
        // The model sits at (0,1000,0) locally, not at the point passed to CreateCard.
        Assert.Equal(new Vector3(0, 1000, 0), card.Model.transform.localPosition);
        card.Execute();
        // The first Execute takes ten gold, leaving 15 - 10 = 5. The second has only 5 to draw on
        // and leaves the balance unchanged.
        Assert.Equal(5, PlayerData.Instance.GetgoldNum());
        card.Execute();
        Assert.Equal(5, PlayerData.Instance.GetgoldNum());
        card.ToDestroy();
        // ToDestroy alone does not take the card out of CardList. The removal shows only after one
        // engine step.
        EngineHost.Step();
        Assert.DoesNotContain(card, CardManager.Instance.CardList);
    }

    [Fact]
    public void HudTextRisesFadesAndReusesItsLabelAfterTheLongestCurve()
    {
        var hud = new GameObject("hud").AddComponent<HUDText>();
        var hit = hud.Add(12, 0.5f, HeadTextColorType.DecHp);
        Assert.Equal("12", hit.label.text);
        Assert.Equal(hud.DecHP, hit.label.color);
        Assert.Equal(hud.NormalFontSize, hit.label.fontSize);
        // The label was added with a 0.5 delay. After 2 seconds it has risen and is partly faded.
        // After 1.6 seconds more, 3.6 in all, it is hidden.
        EngineHost.Run(2);
        Assert.True(hit.label.transform.localPosition.y > 0);
        Assert.InRange(hit.label.alpha, 0.01f, 0.99f);
        EngineHost.Run(1.6f);
        Assert.False(hit.label.gameObject.activeSelf);

        var crit = hud.Add("99", 0, HeadTextColorType.DecHpCrit, true);
        // The hidden label object is reused rather than a new one made. It comes back active with
        // the crit colour and crit font size.
        Assert.Same(hit.label, crit.label);
        Assert.True(crit.label.gameObject.activeSelf);
        Assert.Equal(hud.DecHPCrit, crit.label.color);
        Assert.Equal(hud.CritFontSize, crit.label.fontSize);
        hud.enabled = false;
        // A disabled HUDText refuses new entries and returns null.
        Assert.Null(hud.Add(1, 0, HeadTextColorType.DecHp));

        // Crits grow by their own curve, and labels shown together stack a line apart.
        hud.enabled = true;
        // The curve holds a scale of 2 from 0 to 0.25, so at 0.3 s the crit is at scale 2 while
        // the normal label stays at 1. The two labels also sit at least one normal font size apart
        // on y.
        hud.critScaleCurve = new AnimationCurve(new Keyframe(0, 2), new Keyframe(0.25f, 2));
        var normal = hud.Add(1, 0, HeadTextColorType.DecHp);
        EngineHost.Run(0.3f);
        Assert.Equal(2f, crit.label.transform.localScale.y);
        Assert.Equal(1f, normal.label.transform.localScale.y);
        Assert.True(Mathf.Abs(normal.label.transform.localPosition.y - crit.label.transform.localPosition.y) >= hud.NormalFontSize);
    }

    /// <summary>
    /// The label and the counter share one object, so the counter writes into the label returned
    /// through out.
    /// </summary>
    static UILabelTimeUpDownCount Counter(out UILabel label)
    {
        var go = new GameObject("count");
        label = go.AddComponent<UILabel>();
        return go.AddComponent<UILabelTimeUpDownCount>();
    }

    [Fact]
    public void CountDownShowsAClockAndCallsBackOnceAtZero()
    {
        var count = Counter(out var label);
        int calls = 0;
        count.SetTipString("剩余");
        // 3725 s is 1 h, 2 min and 5 s, shown as 01:02:05 after the tip prefix.
        count.SetTimeDown(3725);
        EngineHost.Step();
        Assert.Equal("剩余01:02:05", label.text);

        count.SetTimeDown(2);
        // A callback registered after SetTimeDown(2) fires once when the count reaches zero. The
        // extra second later shows it is not called again.
        count.RegiserTimeFunc(() => calls++);
        EngineHost.Run(3);
        Assert.Equal(1, calls);
        Assert.Equal("剩余00:00:00", label.text);
        EngineHost.Run(1);
        Assert.Equal(1, calls);
    }

    [Fact]
    public void CountUpInSecondsStopsAtTheCapAndMinutesRoundUp()
    {
        var seconds = Counter(out var secondsLabel);
        seconds.SetOnlySecond();
        // The cap holds the count at 5. Counting up from 3 for 3.6 s would otherwise pass 6.
        seconds.SetMax(5);
        seconds.SetTimeUp(3);
        var minutes = Counter(out var minutesLabel);
        minutes.SetOnlyMinute();
        // Minutes only, with 125 s (2 min 5 s) rounded up, shows 3.
        minutes.SetTimeDown(125);
        var clock = Counter(out var clockLabel);
        clock.SetTimeUp(59);
        EngineHost.Step();
        Assert.Equal("3", secondsLabel.text);
        Assert.Equal("3", minutesLabel.text);
        Assert.Equal("00:00:59", clockLabel.text);
        EngineHost.Run(3.6f);
        Assert.Equal("5", secondsLabel.text);
        // 59 plus three whole seconds is 62, shown as 00:01:02. The extra 0.6 s does not add a
        // further second.
        Assert.Equal("00:01:02", clockLabel.text);
    }

    static UIShakeMono Shaken()
    {
        var go = new GameObject("shaken");
        go.transform.localPosition = new Vector3(10, 20, 0);
        var shake = go.AddComponent<UIShakeMono>();
        // Starts disabled, so only StartShake sets it moving. The test expects it to be disabled
        // again once the shake is over.
        shake.enabled = false;
        return shake;
    }

    [Fact]
    public void ShakeVibratesThenRestsWhereItWas()
    {
        var shake = Shaken();
        shake.StartShake(0.1f);
        var seen = new HashSet<Vector3>();
        for (int i = 0; i < 3; i++)
        {
            EngineHost.Step();
            Vector3 offset = shake.transform.localPosition - new Vector3(10, 20, 0);
            Assert.InRange(offset.x, -4f, 4f);
            Assert.InRange(offset.y, -4f, 4f);
            seen.Add(offset);
        }
        // Three steps give three different offsets, each within 4 units of the start on x and y.
        Assert.Equal(3, seen.Count);
        EngineHost.Run(0.2f);
        // After the 0.1 s shake and some spare time, the object is back exactly at (10,20,0).
        Assert.Equal(new Vector3(10, 20, 0), shake.transform.localPosition);
        Assert.False(shake.enabled);
    }

    [Fact]
    public void DebugMonoShrinksItsFillEachCdAndStopsUnderATenth()
    {
        var content = new GameObject("content");
        var texture = content.AddComponent<UITexture>();
        var tint = content.AddComponent<TweenColor>();
        tint.from = Color.red;
        tint.enabled = false;
        var debug = new GameObject("debug").AddComponent<DebugMono>();
        debug.Content = content;
        debug.maxCD = 0.1f;
        // With maxCD 0.1, one cycle has run by 0.14 s. It takes a tenth off the fill, turns on the
        // tint tween and pulls green down from the red start.
        EngineHost.Run(0.14f);
        Assert.Equal(0.9f, texture.fillAmount, 3);
        Assert.True(tint.enabled);
        Assert.True(texture.color.g < 0.5f);
        EngineHost.Run(5);
        // Once the fill is at or below a tenth it stops shrinking, so five seconds leaves it in
        // [0, 0.1].
        Assert.InRange(texture.fillAmount, 0f, 0.1001f);
    }

    [Fact]
    public void AtlasHelperReadsSpriteRectangles()
    {
        var atlas = new GameObject("atlas").AddComponent<AtlasHelper>();
        // Names are read with or without quotes: the quoted btn_ok and the bare bg both come back
        // without quotes. Each sprite takes the x, y, width and height lines that follow its name.
        atlas.Txt = new TextAsset("sprites\r\n  string name = \"btn_ok\"\r\n  int x = 2\r\n  int y = 4\r\n  int width = 64\r\n" +
            "  int height = 32\r\n  string name = bg\r\n  int x = 0\r\n  int y = 40\r\n  int width = 128\r\n  int height = 16\r\n");
        var sprites = atlas.GetSpriteDataList().Select(s => (s.name, s.x, s.y, s.width, s.height));
        Assert.Equal(new[] { ("btn_ok", 2, 4, 64, 32), ("bg", 0, 40, 128, 16) }, sprites);
    }

    [Fact]
    public void GmButtonsAddGoldAndOpenTheWaveBanner()
    {
        // The level is shared state, so it is saved here and restored in finally.
        int wave = LevelManager.Instance.Level;
        try
        {
            SetGold(7);
            LevelManager.Instance.Level = 7;
            new GameObject("gm").AddComponent<GmMono>();
            EngineHost.PressButton("+100gold");
            EngineHost.Step();
            // The button adds 100 after a step: 7 + 100 = 107.
            Assert.Equal(107, PlayerData.Instance.GetgoldNum());
            EngineHost.PressButton("TTTT");
            EngineHost.Run(0.04f);
            Assert.True(Ui.Shown("UIRoot/LevelStartUI/Eff1"));
            // The banner shows the current level, 7. Closing it keeps it out of later tests.
            Assert.Equal("[u]第7波[/u]", Ui.Text("UIRoot/LevelStartUI/Eff1/Label"));
            LevelStartUI.Instance.CloseUI();
        }
        finally { LevelManager.Instance.Level = wave; }
    }

    [Fact]
    public void UiToolsFallsBackToPaintSpritesAndSwitchesButtons()
    {
        string resources = EngineHost.ResourcesPath, dir = Play.NewData();
        // The png files are empty, which shows only the file name is used. GetSprite finds
        // icon.png by its own name and falls back to name plus _[Paint] for hero. It returns null
        // for a non-png file, a missing name or an empty name.
        File.WriteAllText(Path.Combine(dir, "icon.png"), "");
        File.WriteAllText(Path.Combine(dir, "hero_[Paint].png"), "");
        File.WriteAllText(Path.Combine(dir, "note.txt"), "text");
        EngineHost.ResourcesPath = dir;
        try
        {
            Assert.Equal("icon", UITools.GetSprite("icon").name);
            Assert.Equal("hero_[Paint]", UITools.GetSprite("hero").name);
            Assert.Null(UITools.GetSprite("note"));
            Assert.Null(UITools.GetSprite("none"));
            Assert.Null(UITools.GetSprite(""));
        }
        finally { EngineHost.ResourcesPath = resources; }

        var button = new GameObject("button");
        button.AddComponent<UIButton>();
        int clicks = 0;
        UIEventListener.Get(button).onClick = go => clicks++;
        UITools.SetButtonEnable(button, false);
        button.GetComponent<UIEventListener>().OnClick();
        UITools.SetButtonEnable(button, true);
        button.GetComponent<UIEventListener>().OnClick();
        // The click made while disabled is dropped and the one after re-enabling counts, so the
        // total is 1.
        Assert.Equal(1, clicks);
        // An object with no UIButton is passed to show that the call does not throw.
        UITools.SetButtonEnable(new GameObject("plain"), false);
    }
}
