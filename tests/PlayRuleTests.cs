/*
 * Plays saved games through the Player process and reads game rules back from its printed
 * listings. Play.Saved writes the starting save, Play.RunIn feeds the commands, Play.All splits
 * the output per run of a command, and Play.Label and Play.Pos pull out values. Path prefixes and
 * commands such as Shop, M, Info, Go, Tops and Enemies come from JobTests.
 */
using System.Text.RegularExpressions;
using Xunit;
using static JobTests;

/// <summary>
/// The rules the jobs rest on, played through the Player: prices, build cells, wave tables.
/// </summary>
public class PlayRuleTests
{
    [Fact]
    public void TowerPricesRiseWithCountAndLevelAndSellingRefundsThreeQuartersPerLevel()
    {
        string wall = "click " + Shop + "3", cost = "show " + Shop + "3/cost", body = "click " + B + "towerRoot/tower_3_modelpkg(Clone)/body",
            up = "show " + Info + "LevelUpCost";
        // Three walls on cells 73–75 leave 760 of 1000 gold, and a fourth would cost 120. Two
        // level-ups then cost 70 and 90, leaving 600, and selling the tower refunds 135, giving
        // 735. The next wall then costs 100.
        string o = Play.RunIn(Play.Saved(0, 1000, gems: 8), "wait 1", Go, "wait 1", wall, "click " + M + "towerGrids/73", wall, "click " + M + "towerGrids/74",
            wall, "click " + M + "towerGrids/75", cost, Tops, body, "wait 0.1", up, "click " + Info + "LevelUp", body, "wait 0.1", up,
            "click " + Info + "LevelUp", body, "wait 0.1", up, "click " + Info + "Sell", "show UIRoot/TowerInfoUI/EntureSell/OK",
            "click UIRoot/TowerInfoUI/EntureSell/OK", Tops, cost);
        string[] c = Play.All(o, cost), t = Play.All(o, Tops), u = Play.All(o, up);
        Assert.Equal(("120", "760"), (Play.Label(c[0], "cost"), Play.Label(t[0], "Gold")));
        Assert.Equal(new[] { "70", "90", "110" }, u.Select(x => Play.Label(x, "LevelUpCost")));
        Assert.Equal("135", Play.Label(o, "Label"));
        Assert.Equal(("735", "100"), (Play.Label(t[1], "Gold"), Play.Label(c[1], "cost")));
    }

    [Fact]
    public void EachTowerIsOfferedOnlyTheFreeCellsOfItsBuildType()
    {
        string cells = "show " + M + "towerGrids", back = "click " + M + "GridBK";
        // The save holds tower 1 on cell 75, so that cell is taken; towers 1, 2 and 5 are each
        // picked in turn and their offered cells listed.
        string o = Play.RunIn(Play.Saved(0, 1000, new[] { 1, 75, 0 }, gems: 20), "wait 1", Go, "wait 1", "click " + Shop + "1", cells, back,
            "click " + Shop + "2", cells, back, "click " + Shop + "5", cells, back);
        string[] shown = Play.All(o, cells);
        for (int row = 0; row < 3; row++)
        {
            // Rows cycle Middle (with the MidEdge end cells), Bottom, Top; cells 1 to 4 and the taken cell 75 never show.
            var want = Enumerable.Range(5, 84).Where(id => (id - 1) / 8 % 3 == row && id != 75);
            // Cell ids are the lines of the listing indented by two spaces.
            var got = Regex.Matches(shown[row], @"^  (\d+) \(", RegexOptions.Multiline).Select(m => int.Parse(m.Groups[1].Value));
            Assert.Equal(want, got.Order());
        }
    }

    [Fact]
    public void EveryTenthWaveWaitsBehindTheProgressBannerAndWave101ReplaysWaveOne()
    {
        // Eight towers of id 12 at level 5, on cells 73 to 80, as triples of id, cell and level.
        int[] flamers = Enumerable.Range(73, 8).SelectMany(cell => new[] { 12, cell, 5 }).ToArray();
        string level = "show " + M + "TopTips/Level", banner = "show UIRoot/LevelStartUI/Eff2/top/Label";
        string o = Play.RunIn(Play.Saved(0, 0, flamers), new[] { "wait 1", Go, "wait 1", "click " + M + "Buttons/TimeScale" }
            .Concat(Play.Repeat(150, "wait 0.5", level, banner, Enemies)).ToArray());
        string[] l = Play.All(o, level), b = Play.All(o, banner), e = Play.All(o, Enemies);
        // i is the first half-second sample that shows wave 10.
        int i = Array.FindIndex(l, x => x.Contains("第10波"));
        Assert.True(i > 0, "wave 10 reached");
        // The banner still reads wave 10 seven samples later and is gone two samples after that.
        // Ranges exclude their end: no enemy shows in samples i to i+7, and some appear in samples
        // i+9 to i+12.
        Assert.Equal("[u]第 10 波[/u]", Play.Label(b[i + 7], "Label"));
        Assert.StartsWith("error", b[i + 9]);
        Assert.All(e[i..(i + 8)], x => Assert.DoesNotContain("_modelpkg", x));
        Assert.Contains("_modelpkg", string.Concat(e[(i + 9)..(i + 13)]));

        // A save at wave 100 starts wave 101, which must replay wave one's five evil_1 enemies; at
        // least one of them has moved past x = -250.
        o = Play.RunIn(Play.Saved(100, 0, new[] { 12, 73, 0 }), "wait 1", Go, "wait 12", Tops, Enemies);
        Assert.Equal("第101波", Play.Label(o, "Level"));
        var wave = Play.Pos(o, "evil_1_modelpkg(Clone)");
        Assert.Equal(5, wave.Count);
        Assert.Equal(5, Regex.Matches(Of(o, Enemies), @"^    \w+_modelpkg", RegexOptions.Multiline).Count);
        Assert.Contains(wave, p => p.x > -250);
    }

    /// <summary>
    /// The output of the last run of the command.
    /// </summary>
    static string Of(string output, string command) => Play.All(output, command).Last();
}
