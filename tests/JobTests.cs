/*
 * Plays whole game jobs end to end through Play, each starting from the login screen. A test seeds
 * a data folder, either fresh with Play.NewData or with Play.Saved taking wave, gold, tower
 * triples, gems and talents. It then runs a script of wait, click, show, press and release
 * commands and asserts on the text output. Play.All gives one output per occurrence of a command,
 * Play.Label reads a named label's text, Play.Pos gives positions of a named object, and
 * Play.ReadSave returns the saved ints. Several tests run the same folder twice, to prove what the
 * first run saved.
 */
using System.Text.RegularExpressions;
using Xunit;

/// <summary>
/// Jobs 2 to 17 of JOBS.md, each played once through the Player from the login screen.
/// </summary>
public class JobTests
{
    /// <summary>
    /// Go clicks the start button. The other strings are path prefixes and show commands reused by
    /// every script.
    /// </summary>
    public const string Go = "click UIRoot/LoginUI/StartBtn", M = "UIRoot/MainUI/", B = "UIRoot/BattleUI/",
        Shop = M + "TowerLib/GridsPanel/Grids/", Info = "UIRoot/TowerInfoUI/LevelUpPanel/", Pause = "UIRoot/GamePauseUI/Info/",
        Enemies = "show " + B + "enemyRoot", Tops = "show " + M + "TopTips";

    /// <summary>
    /// Returns the output of the last run of a command, for tests that issue it more than once.
    /// </summary>
    static string Of(string output, string command) => Play.All(output, command).Last();

    [Fact]
    public void StartOpensTheBattleAndAFirstRunGetsGoldHeroMaskAndGuide()
    {
        string dir = Play.NewData();
        // The pause click falls on the mask shown right after start, which is why the output holds
        // the covered-by-Mask error. Three seconds later the mask is gone and the guide board is
        // up.
        string o = Play.RunIn(dir, "wait 1", Go, "show UIRoot/ChangeDayEffectUI", "wait 1", "show " + M + "Mask",
            "click " + M + "Buttons/PauseGame", Tops, "wait 3", "show " + M + "Mask", "show UIRoot/GuideUI/GUI_Board", Tops);
        Assert.Contains("Sprite", Of(o, "show UIRoot/ChangeDayEffectUI"));
        string[] mask = Play.All(o, "show " + M + "Mask"), tops = Play.All(o, Tops);
        Assert.StartsWith("Mask", mask[0]);
        Assert.StartsWith("error", mask[1]);
        Assert.Contains("error: covered by Mask", o);
        Assert.Contains("选择你的防御塔", o);
        // A first run starts with 100 gold, 0 gems and wave 1.
        Assert.Equal(("100", "0", "第1波"), (Play.Label(tops[1], "Gold"), Play.Label(tops[1], "Gem"), Play.Label(tops[1], "Level")));
        // Element 5 of the save is the tower count, with three ints per tower after it, so a fresh
        // run saves a single tower, 14, 4, 0.
        Assert.Equal(new[] { 1, 14, 4, 0 }, Play.ReadSave(dir)[5..9]);

        o = Play.RunIn(Play.Saved(47, 300), "wait 1", Go, "wait 1", "show " + B + "Door/Mask", Tops, "wait 1", "show " + B + "Door/Mask", "wait 6", "show " + B + "Door");
        // A save at wave 47 with 300 gold starts showing 300 gold and wave 40.
        Assert.Equal(("300", "第40波"), (Play.Label(o, "Gold"), Play.Label(o, "Level")));
        var door = Play.Pos(o, "DoorFence");
        // The fence moves up by more than 100 between the two snapshots, and after six more
        // seconds the door is no longer shown.
        Assert.True(door[1].y > door[0].y + 100, "the door opens");
        Assert.StartsWith("error", Of(o, "show " + B + "Door"));
    }

    [Fact]
    public void NewGameSellsTheTowersAndSavesWaveZero()
    {
        string dir = Play.Saved(47, 100, new[] { 1, 75, 1 });
        string o = Play.RunIn(dir, "wait 1", "click UIRoot/LoginUI/NewGameBtn", "wait 1.5", Tops, "show " + B + "towerRoot");
        // Starting a new game drops the saved tower and the gold goes from 100 to 175. The wave is
        // reset to 0.
        Assert.Equal(("175", "第0波"), (Play.Label(o, "Gold"), Play.Label(o, "Level")));
        Assert.DoesNotContain("tower_1", o);
        int[] save = Play.ReadSave(dir);
        // The save is written at once: element 1 is 0, element 2 is 175 and the tower count at 5
        // is 0.
        Assert.Equal((0, 175, 0), (save[1], save[2], save[5]));
    }

    [Fact]
    public void GuideWalksItsThreeStepsPausedAndNeverComesBack()
    {
        string dir = Play.NewData(), G = "show UIRoot/GuideUI";
        string o = Play.RunIn(dir, "wait 1", Go, "wait 4", G, Enemies, "wait 1", Enemies, "click UIRoot/GuideUI/Guide/0", G,
            "click UIRoot/GuideUI/Guide/1", Tops, "show " + B + "towerRoot", G, "wait 2", G, "press 375 900", "wait 1", G,
            "show " + B + "bulletRoot", "release", "click " + M + "Buttons/PauseGame", "wait 0.1", "click " + Pause + "Main",
            "wait 1", Go, "wait 5", "show UIRoot");
        string[] g = Play.All(o, G), e = Play.All(o, Enemies);
        Assert.Contains("选择你的防御塔", g[0]);
        Assert.Contains("evil_1", e[0]);
        // The two enemy snapshots a second apart are equal, so the game stays paused while the
        // guide is up.
        Assert.Equal(e[0], e[1]);
        Assert.Contains("把它放到格子里边吧", g[1]);
        // Following the guide buys shop item 1 at its cost of 50, so 100 - 50 leaves 50 gold.
        Assert.Equal("50", Play.Label(o, "Gold"));
        Assert.Contains("tower_1_modelpkg(Clone) (-134,-370,0)", o);
        Assert.StartsWith("error", g[2]);
        // After two seconds the third step appears and asks for a held touch. Pressing answers it,
        // and the hero's Bullet_4 follows.
        Assert.Contains("按住屏幕，让你的英雄攻击敌人", g[3]);
        Assert.StartsWith("error", g[4]);
        Assert.Contains("Bullet_4", o);
        Assert.DoesNotContain("GuideUI", Of(o, "show UIRoot"));
        // After going back to the main menu and starting again, no guide appears. The save keeps 3
        // in element 0.
        Assert.Equal(3, Play.ReadSave(dir)[0]);
    }

    [Fact]
    public void WavesOpenTheBannerThenEnemiesWalkTurnAndJumpUpALane()
    {
        string o = Play.RunIn(Play.Saved(0, 0), "wait 1", Go, "wait 2", "show UIRoot/LevelStartUI/Eff1", "wait 1.5", Enemies,
            "wait 7", Enemies, "wait 9", Enemies, "wait 0.5", Enemies);
        Assert.Equal("[u]第1波[/u]", Play.Label(o, "Label"));
        string[] s = Play.All(o, Enemies);
        var e = s.Select(x => Play.Pos(x, "evil_1_modelpkg(Clone)")).ToArray();
        // Enemies are born at the bottom left, on y = -437.
        Assert.True(e[0][0].x < -300 && e[0][0].y == -437, "born at the bottom left");
        Assert.Equal(5, Regex.Matches(s[1], "_modelpkg").Count);
        Assert.Equal(5, e[1].Count);
        Assert.True(e[1][0].x > e[0][0].x + 300, "walks right");
        // After another nine seconds the first enemy has reached y = -168, a higher lane. Half a
        // second later its x is smaller, so it turned at the edge.
        Assert.Equal(-168, e[2][0].y);
        Assert.True(e[3][0].x < e[2][0].x, "turned at the edge");
    }

    [Fact]
    public void ShopItemPausesShowsItsCellsAndBuildsForGold()
    {
        string cells = "show " + M + "towerGrids";
        string o = Play.RunIn(Play.Saved(0, 130, gems: 12), "wait 1", Go, "wait 1", "show " + Shop + "1", "show " + Shop + "5",
            "click " + Shop + "5", cells, Tops, "click " + Shop + "1", "show " + M + "TowerDes/Frame/name", cells, "wait 3", Tops,
            "click " + M + "towerGrids/75", Tops, "show " + B + "towerRoot", "show " + Shop + "1", "click " + Shop + "1", cells,
            "click " + M + "GridBK", "show " + M + "GridBK", "wait 2", Tops, "click " + Shop + "4", "show UIRoot/TipLayer");
        string[] item = Play.All(o, "show " + Shop + "1"), grid = Play.All(o, cells), tops = Play.All(o, Tops);
        // With 12 gems, item 5 shows 20 and stays locked, so the click on it hits the lock.
        Assert.Equal("50", Play.Label(item[0], "cost"));
        Assert.Equal("20", Play.Label(Of(o, "show " + Shop + "5"), "Label"));
        Assert.Contains("error: covered by lock", Of(o, "click " + Shop + "5"));
        // Opening item 1 pauses the game and lists its free cells. Cell 75 is listed and 81 is
        // not.
        Assert.Equal(("towerGrids (0,0,0)", "130"), (grid[0], Play.Label(tops[0], "Gold")));
        Assert.Equal("伏击者", Play.Label(o, "name"));
        Assert.Contains("\n  75 (", grid[1]);
        Assert.DoesNotContain("\n  81 (", grid[1]);
        // Three seconds pass with the cells shown and the wave stays 0, because choosing a cell
        // keeps the game paused.
        Assert.Equal("第0波", Play.Label(tops[1], "Level"));
        // Building on cell 75 costs 50, so 130 becomes 80. The same item then costs 60, and cell
        // 75 leaves the list.
        Assert.Equal("80", Play.Label(tops[2], "Gold"));
        Assert.Contains("tower_1_modelpkg(Clone) (-134,-370,0)", o);
        Assert.Equal("60", Play.Label(item[1], "cost"));
        Assert.DoesNotContain("\n  75 (", grid[2]);
        Assert.StartsWith("error", Of(o, "show " + M + "GridBK"));
        // Clicking the grid background closes the cell list and lets the waves resume. With 80
        // gold, item 4 is refused with the not-enough-gold tip.
        Assert.Equal("第1波", Play.Label(tops[3], "Level"));
        Assert.Contains("金币不足", Of(o, "show UIRoot/TipLayer"));

        // With 20 gems, item 5 unlocks and builds on cell 17. 130 - 120 leaves 10 gold.
        o = Play.RunIn(Play.Saved(0, 130, gems: 20), "wait 1", Go, "wait 1", "click " + Shop + "5", "click " + M + "towerGrids/17", Tops,
            "show " + B + "towerRoot");
        Assert.Contains("tower_5_modelpkg(Clone) (-314,274,0)", o);
        Assert.Equal("10", Play.Label(o, "Gold"));
    }

    [Fact]
    public void EachTowerKindFightsAsItsClassSays()
    {
        // Lane 0: ice, wall, fire trap, spike, spring, tracker, air defence; lane 1: rolling stone, boom; gunpowder
        // above lane 1; trap and flamer on lane 2. Wave 101 enemies are strong enough to reach them.
        int[] towers = { 2, 81, 0, 3, 74, 0, 6, 84, 0, 7, 67, 0, 4, 85, 0, 10, 69, 0, 8, 88, 0, 11, 62, 0, 9, 54, 0, 5, 44, 0, 1, 27, 0, 12, 29, 0 };
        // Takes 350 snapshots of BattleUI, 0.1 s apart, to catch effects, bullets and moving
        // towers.
        string o = Play.RunIn(Play.Saved(100, 0, towers), new[] { "wait 1", Go }.Concat(Play.Repeat(350, "wait 0.1", "show UIRoot/BattleUI")).ToArray());
        string[] s = Play.All(o, "show UIRoot/BattleUI");
        foreach (string seen in new[] { "bingdong_chixu", "ranshao_chixu", "Bullet_1_", "Bullet_2_", "Bullet_3_" })
            Assert.Contains(seen, o);
        // More than ten outputs show an enemy at x = -264 on the bottom lane, held in place by the
        // wall.
        Assert.True(Regex.Matches(o, @"evil_1_modelpkg\(Clone\) \(-264,-437,").Count > 10, "the wall holds them");
        // Tower 5 is seen below y = -10 and tower 11 left of x = 100, so both move from their
        // cells.
        Assert.Contains(Play.Pos(o, "tower_5_modelpkg(Clone)"), p => p.y < -10);
        Assert.Contains(Play.Pos(o, "tower_11_modelpkg(Clone)"), p => p.x < 100);
        foreach (string once in new[] { "tower_3_", "tower_5_", "tower_9_", "tower_11_" })
        {
            Assert.Contains(once, s[5]);
            // Towers 3, 5, 9 and 11 are present in the sixth snapshot and gone by the last, so
            // each acts once and is removed.
            Assert.DoesNotContain(once, s[^1]);
        }
        // The push tower, behind an ice box on lane 1, drops enemies back to lane 0 away from the edges.
        o = Play.RunIn(Play.Saved(100, 0, new[] { 2, 62, 0, 13, 60, 0 }), new[] { "wait 1", Go, "wait 20" }.Concat(Play.Repeat(100, "wait 0.1", Enemies)).ToArray());
        // An enemy is seen near the middle of the field, above the bottom lane's y of -437 but
        // below -175, after the push tower drops it.
        Assert.Contains(Play.Pos(o, "evil_1_modelpkg(Clone)"), p => Math.Abs(p.x) < 300 && p.y > -430 && p.y < -175);
    }

    [Fact]
    public void EnemiesShowDamageAndPayGoldAndGemsThatUnlockTowers()
    {
        string gem = "show " + M + "Gem_Eff", lib = "show " + Shop + "2";
        string o = Play.RunIn(Play.Saved(100, 0, new[] { 1, 73, 0, 12, 75, 10, 12, 76, 10 }, gems: 3, gemIndex: 12),
            new[] { "wait 1", Go, "wait 1" }.Concat(Play.Repeat(60, "wait 0.25", Tops, gem, lib, "show UIRoot/BattleUI")).ToArray());
        // A damage number, an hp bar under the enemy and a crit effect all appear during the
        // fight. The BattleUI regex needs a y that starts with a non-zero digit, so the panel has
        // moved off 0.
        Assert.Matches(@"ShowHp_modelpkg\(Clone\).*\n\s*body .* text=""\d+""", o);
        Assert.Matches(@"evil_1_modelpkg\(Clone\).*\n(\s{6}.*\n)*\s*HpBar_modelpkg", o);
        Assert.Contains("Crit_modelpkg", o);
        Assert.Matches(@"\nBattleUI \(0,[1-9]", o);
        string[] tops = Play.All(o, Tops), eff = Play.All(o, gem), item = Play.All(o, lib);
        int i = Array.FindIndex(tops, t => Play.Label(t, "Gold") != "0");
        // Gold and gems are read at the first snapshot where gold is not 0. There the first reward
        // shows 4 gold, and gems have gone from 3 to 4.
        Assert.Equal(("4", "4"), (Play.Label(tops[i], "Gold"), Play.Label(tops[i], "Gem")));
        Assert.StartsWith("Gem_Eff", eff[i]);
        Assert.Contains("lock", item[i - 1]);
        // Shop item 2 was locked one snapshot earlier and is open at the first paid snapshot, so 4
        // gems is what unlocks it.
        Assert.DoesNotContain("lock", item[i]);
        // Gold always grows in steps of four, so the final amount divides by 4.
        Assert.Equal(0, int.Parse(Play.Label(tops[^1], "Gold")) % 4);
    }

    [Fact]
    public void HeroShootsTowardTheHeldTouchOnlyAboveTheLine()
    {
        string bullets = "show " + B + "bulletRoot", target = "show " + M + "Target";
        string o = Play.RunIn(Play.Saved(0, 0), "wait 1", Go, "wait 2", "press 375 1000", "wait 0.1", bullets, "wait 0.3", bullets,
            target, "press 100 900", "wait 0.3", target, "release", "wait 0.1", target, "wait 6.5", bullets, "press 375 100", "wait 1",
            target, bullets);
        string[] b = Play.All(o, bullets), t = Play.All(o, target);
        Assert.DoesNotContain("Bullet_4", b[0]);
        // No bullet is out 0.1 s after the press, but one is by 0.4 s.
        Assert.Contains("Bullet_4", b[1]);
        Assert.Equal((0f, 413f), Play.Pos(t[0], "content")[0]);
        // The press at (375,1000) puts the target at (0,413). Moving to (100,900) shifts it 275
        // left and 100 down to (-275,313), one unit for each screen unit.
        Assert.Equal((-275f, 313f), Play.Pos(t[1], "content")[0]);
        Assert.DoesNotContain("content", t[2]);
        Assert.DoesNotContain("Bullet_4", b[2]);
        Assert.DoesNotContain("content", t[3]);
        // Releasing hides the target and stops fire. A press at y = 100 is below the line, so no
        // target and no bullet appear.
        Assert.DoesNotContain("Bullet_4", b[3]);
    }

    [Fact]
    public void TowerInfoUpgradesForGoldAndSellsAfterConfirming()
    {
        string tower = "click " + B + "towerRoot/tower_1_modelpkg(Clone)/body", panel = "show " + Info.TrimEnd('/'), des = "show " + M + "TowerDes/Frame";
        string o = Play.RunIn(Play.Saved(0, 100, new[] { 1, 75, 0 }), "wait 1", Go, "wait 1", tower, "wait 0.1", panel, des, "wait 2", Tops,
            "click " + Info + "LevelUp", tower, "wait 0.1", panel, des, "click " + Info + "LevelUp",
            "show UIRoot/TipLayer", tower, "wait 0.1", "click " + Info + "Sell", "show UIRoot/TowerInfoUI/EntureSell/OK", "click UIRoot/TowerInfoUI/EntureSell/OK",
            Tops, "show " + B + "towerRoot", "wait 2", Tops);
        string[] p = Play.All(o, panel), d = Play.All(o, des), tops = Play.All(o, Tops);
        // Level 0 tower 1 has attack 8 and an upgrade cost of 55. The wave stays 0 while the panel
        // is open.
        Assert.Equal(("55", "0", "8"), (Play.Label(p[0], "LevelUpCost"), Play.Label(d[0], "lv"), Play.Label(d[0], "atk")));
        Assert.Equal("第0波", Play.Label(tops[0], "Level"));
        Assert.Equal(("70", "1", "12"), (Play.Label(p[1], "LevelUpCost"), Play.Label(d[1], "lv"), Play.Label(d[1], "atk")));
        // The upgrade leaves 100 - 55 = 45 gold, at level 1 with attack 12 and a cost of 70. The
        // second upgrade is refused because 45 is under 70.
        Assert.Contains("金币不足", Of(o, "show UIRoot/TipLayer"));
        Assert.Equal("75", Play.Label(o, "Label"));
        // The sell confirmation shows 75. Selling brings 45 + 75 = 120 gold and removes the tower.
        Assert.Equal("120", Play.Label(tops[1], "Gold"));
        Assert.DoesNotContain("tower_1", Of(o, "show " + B + "towerRoot"));
        Assert.Equal("第1波", Play.Label(tops[2], "Level"));

        o = Play.RunIn(Play.Saved(0, 100, new[] { 11, 62, 0 }), "wait 1", Go, "wait 1", "click " + B + "towerRoot/tower_11_modelpkg(Clone)/body", "wait 0.1", panel);
        // Tower 11 has an upgrade cost of 400.
        Assert.Equal("400", Play.Label(o, "LevelUpCost"));
    }

    [Fact]
    public void SpeedButtonSwitchesBetweenNormalAndDoubleSpeed()
    {
        string speed = "click " + M + "Buttons/TimeScale", icon = "show " + M + "Buttons/TimeScale";
        string o = Play.RunIn(Play.Saved(0, 0), "wait 1", Go, "wait 4", speed, icon, Enemies, "wait 1", Enemies, speed, icon, Enemies, "wait 1", Enemies);
        string[] i = Play.All(o, icon);
        // The first click shows the S2 icon and the second brings back S1.
        Assert.Contains("S2 (", i[0]);
        Assert.DoesNotContain("S1 (", i[0]);
        Assert.Contains("S1 (", i[1]);
        Assert.DoesNotContain("S2 (", i[1]);
        var x = Play.All(o, Enemies).Select(s => Play.Pos(s, "evil_1_modelpkg(Clone)")[0].x).ToArray();
        // The same one-second wait covers 2 / 1.25 = 1.6 times the distance at double speed as at
        // normal speed.
        Assert.Equal(2 / 1.25, (x[1] - x[0]) / (x[3] - x[2]), 2);
    }

    [Fact]
    public void PauseMenuPausesSwitchesSoundRestartsAndGoesToTheMainMenu()
    {
        string dir = Play.Saved(30, 100, new[] { 1, 75, 0 }), menu = "click " + M + "Buttons/PauseGame", show = "show " + Pause.TrimEnd('/');
        string o = Play.RunIn(dir, "wait 1", Go, "wait 3", menu, "wait 0.1", show, Enemies, "wait 1", Enemies, "click " + Pause + "Music",
            "click " + Pause + "Sound", show, "click " + Pause + "Close", "wait 1", Enemies, menu, "wait 0.1", "click " + Pause + "ReGame",
            "wait 1", Tops, "show " + B + "towerRoot", "wait 2", menu, "wait 0.1", "click " + Pause + "Main", "wait 1", "show UIRoot");
        string[] s = Play.All(o, show), e = Play.All(o, Enemies);
        Assert.Equal(2, Regex.Matches(s[0], "开启").Count);
        // The menu opens with two labels in the on state, and the equal snapshots show the game is
        // paused.
        Assert.Equal(e[0], e[1]);
        Assert.Equal(2, Regex.Matches(s[1], "关闭").Count);
        // Clicking Music and Sound turns both labels to the off state. Close resumes, so the
        // enemies move again.
        Assert.NotEqual(e[1], e[2]);
        // ReGame resets the run to wave 0 with 138 gold and no tower.
        Assert.Equal(("138", "第0波"), (Play.Label(o, "Gold"), Play.Label(o, "Level")));
        Assert.DoesNotContain("tower_1", Of(o, "show " + B + "towerRoot"));
        Assert.Contains("LoginUI", Of(o, "show UIRoot"));
        Assert.DoesNotContain("MainUI", Of(o, "show UIRoot"));

        o = Play.RunIn(dir, "wait 1", Go, "wait 3", "show AudioTools", menu, "wait 0.1", show);
        // The second run from the same folder starts with both audio lists empty and both labels
        // off, so the sound settings were saved.
        Assert.Contains("audio=[] audio=[]", o);
        Assert.Equal(2, Regex.Matches(Of(o, show), "关闭").Count);
    }

    [Fact]
    public void RebirthIsRefusedBeforeWaveFiftyAndLaterGrantsTalentsAndEndsTheGame()
    {
        string open = "click " + M + "Buttons/ZhuanSheng", ok = "click UIRoot/ZhuanShengUI/Panel/OK", grid = "show UIRoot/ZhuanShengUI/Panel";
        string o = Play.RunIn(Play.Saved(40, 100, new[] { 1, 75, 0 }), "wait 1", Go, "wait 3", open, "wait 0.1", grid, ok,
            "show UIRoot/TipLayer", "click UIRoot/ZhuanShengUI/Panel/Cancel", "wait 0.1", "show UIRoot");
        // The panel has 14 talent cells, found as direct children with a talent_bg line.
        Assert.Equal(14, Regex.Matches(o, @"^    \d+ \(.*talent_bg", RegexOptions.Multiline).Count);
        Assert.Equal(("[s]转生[/s]", "38"), (Play.Label(o, "Label"), Play.Label(o, "num")));
        // At wave 40 the OK is refused with a tip that needs wave 50, and the label shows 38.
        // Cancel closes the panel.
        Assert.Contains("50波之后才能转生", o);
        Assert.DoesNotContain("ZhuanShengUI", Of(o, "show UIRoot"));

        string dir = Play.Saved(90, 100, new[] { 1, 75, 0, 3, 76, 1 });
        o = Play.RunIn(dir, "wait 1", Go, "wait 3", open, "wait 0.1", grid, ok, "wait 2", "show UIRoot");
        int[] save = Play.ReadSave(dir);
        Assert.Equal("128", Play.Label(o, "num"));
        // At wave 90, OK shows 128 and ends the game: the screen returns with level 0 and MainUI
        // closed.
        Assert.Equal("0", Play.Label(Of(o, "show UIRoot"), "Level"));
        Assert.DoesNotContain("MainUI", Of(o, "show UIRoot"));
        // The save then holds wave 0 and 228 gold.
        Assert.Equal((0, 228), (save[1], save[2]));
        // Talents start after the tower block, at 6 + 3 * count, as id and value pairs. Taking
        // every odd entry of the first 24 gives the values, and their sum of 3 is the points
        // granted.
        int[] talents = save[(6 + 3 * save[5])..].Where((v, k) => k % 2 == 1).Take(24).ToArray();
        Assert.Equal(3, talents.Sum());

        o = Play.RunIn(dir, "wait 1", Go, "wait 1", open, "wait 0.1", grid);
        // Reopening the panel shows +1 on each of the first 14 talents that has points.
        Assert.Equal(talents.Take(14).Count(t => t > 0), Regex.Matches(o, @"icon \(.*\n.*text=""\+1""").Count);
    }

    [Fact]
    public void AdsGrantFiveHundredGoldOrFiftyGemsWhilePaused()
    {
        string rewards = "show UIRoot/ADsUI/Info/Rewards", ok = "click UIRoot/ADsUI/Info/OK";
        string o = Play.RunIn(Play.Saved(0, 100), "wait 1", Go, "wait 4", "click " + M + "Buttons/GoldAdd", "wait 0.1", rewards, Enemies,
            "wait 1", Enemies, ok, "wait 1", Enemies, "click " + M + "Buttons/GemAdd", "wait 0.1", rewards, ok, "wait 0.1", Tops,
            "click " + M + "Buttons/GemAdd", "wait 0.1", "click UIRoot/ADsUI/Info/Close", "wait 0.1", "show UIRoot");
        string[] r = Play.All(o, rewards), e = Play.All(o, Enemies);
        Assert.Equal("X 500", Play.Label(r[0], "Label"));
        // The gold ad panel shows X 500 and holds the enemies still until OK.
        Assert.Equal(e[0], e[1]);
        Assert.NotEqual(e[1], e[2]);
        Assert.Equal("X 50", Play.Label(r[1], "Label"));
        // 100 + 500 = 600 gold, and the gem ad adds 50 gems. The third panel is closed with Close,
        // and the ad UI is gone.
        Assert.Equal(("600", "50"), (Play.Label(o, "Gold"), Play.Label(o, "Gem")));
        Assert.DoesNotContain("ADsUI", Of(o, "show UIRoot"));
    }

    [Fact]
    public void NewEnemyButtonPulsesAndShowsTheEnemy()
    {
        string button = "show " + M + "Buttons/NewEnemy";
        string o = Play.RunIn(Play.Saved(0, 0), "wait 1", Go, "wait 3.5", button, "wait 0.1", button, "click " + M + "Buttons/NewEnemy",
            "wait 0.1", "show UIRoot/EnemyInfoUI/Info", Enemies, "wait 1", Enemies, "click UIRoot/EnemyInfoUI/Mask", "wait 1", Enemies,
            "show " + M + "Buttons");
        string[] b = Play.All(o, button), e = Play.All(o, Enemies);
        Assert.Contains("scale=", b[0]);
        // Two snapshots 0.1 s apart differ in scale, so the button pulses.
        Assert.NotEqual(b[0], b[1]);
        Assert.Contains("Icon1 (0,90,0) sprite=evil_1", o);
        Assert.Equal("[u]小鬼:[/u] 最常见的小怪，又弱又慢。", Play.Label(o, "Label"));
        Assert.Equal(e[0], e[1]);
        // The info panel shows evil_1 and its text, and keeps enemies still. Clicking its mask
        // resumes, and the button is removed.
        Assert.NotEqual(e[1], e[2]);
        Assert.DoesNotContain("NewEnemy", Of(o, "show " + M + "Buttons"));
    }

    [Fact]
    public void GameOverComesOnceSavesAndOffersPlayAgainOrLogin()
    {
        string fast = "click " + M + "Buttons/TimeScale";
        string o = Play.RunIn(Play.Saved(0, 100, new[] { 1, 75, 0 }), "wait 1", Go, "wait 1", fast, "wait 60", "show UIRoot",
            "click UIRoot/GameOverUI/LoginBtn", "wait 1", "show UIRoot", Go, "wait 1", Tops, fast, "wait 60",
            "click UIRoot/GameOverUI/AgainBtn", "wait 1", "show UIRoot");
        string[] u = Play.All(o, "show UIRoot");
        // After a minute at double speed the game ends. Exactly one GameOverUI shows and BattleUI
        // is closed.
        Assert.Single(Regex.Matches(u[0], "GameOverUI"));
        Assert.DoesNotContain("BattleUI", u[0]);
        int kills = int.Parse(Play.Label(u[0], "Kill"));
        Assert.True(kills > 0);
        // The coin reward is twice the kill count, and the time reads as hh:mm:ss.
        Assert.Equal((2 * kills).ToString(), Play.Label(u[0], "Coin"));
        Assert.Matches(@"^\d\d:\d\d:\d\d$", Play.Label(u[0], "Time"));
        Assert.Contains("LoginUI", u[1]);
        // LoginBtn returns to login. The next start shows the reward added, 100 + 2 * kills, and
        // AgainBtn later goes straight to MainUI.
        Assert.Equal((100 + 2 * kills).ToString(), Play.Label(o, "Gold"));
        Assert.Contains("MainUI", u[2]);
    }

    [Fact]
    public void SaveKeepsWaveGoldGemsTowersWallHpTalentsAndGuideStep()
    {
        // A save at wave 107 starts at wave 100, holding tower 3 at cell 74 with 5 gems and talent
        // data.
        string dir = Play.Saved(107, 1000, new[] { 3, 74, 6 }, gems: 5, gemIndex: 3, talents: new[] { 0, 1 });
        string ice = "click " + B + "towerRoot/tower_2_modelpkg(Clone)/body", towers = "show " + B + "towerRoot";
        string o = Play.RunIn(dir, "wait 1", Go, "wait 1", Tops, "click " + Shop + "2", "click " + M + "towerGrids/57", ice, "wait 0.1",
            "click " + Info + "LevelUp", Tops, "wait 1.5", "click " + M + "Buttons/PauseGame", "wait 0.1", "click " + Pause + "Main", "wait 1", Go,
            "wait 1", Tops, towers, ice, "wait 0.1", "show " + M + "TowerDes/Frame", "click UIRoot/TowerInfoUI/LevelPanelMask", "wait 7", towers);
        string[] tops = Play.All(o, Tops), t = Play.All(o, towers);
        Assert.Equal(("第100波", "1000", "5"), (Play.Label(tops[0], "Level"), Play.Label(tops[0], "Gold"), Play.Label(tops[0], "Gem")));
        // Building item 2 on cell 57 and upgrading that ice tower takes gold from 1000 to 840.
        Assert.Equal("840", Play.Label(tops[1], "Gold"));
        Assert.Equal(("第100波", "840", "5"), (Play.Label(tops[2], "Level"), Play.Label(tops[2], "Gold"), Play.Label(tops[2], "Gem")));
        Assert.Contains("tower_3_modelpkg(Clone) (-224,-370,0)", t[0]);
        Assert.Contains("tower_2_modelpkg(Clone) (-314,-186,0)", t[0]);
        // After returning to the main menu and starting again, wave, gold, gems and both towers
        // come back. The ice tower shows level 1 and attack 6 + 1.
        Assert.Equal(("1", "6 + 1"), (Play.Label(o, "lv"), Play.Label(o, "atk")));
        // After seven more seconds the tower_3 wall is still standing.
        Assert.Contains("tower_3", t[1]);

        string again = Play.RunIn(dir, "wait 1", Go, "wait 1", Tops, towers);
        Assert.Equal(tops[2], Of(again, Tops));
        Assert.Equal(t[0], Of(again, towers));
        // A third run from the same folder matches the second exactly. The guide step stays 3.
        Assert.Equal(3, Play.ReadSave(dir)[0]);
    }
}
