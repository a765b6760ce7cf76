using System.Diagnostics;
using System.Globalization;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Runs the game as a player does: the Player on its own data folder, commands one a line, what it printed.
/// </summary>
static class Play
{
    public const string Start = "wait 1\nclick UIRoot/LoginUI/StartBtn\nwait 2.5";

    public static string NewData()
    {
        string dir = Path.Combine(Path.GetTempPath(), "td-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(dir);
        return dir;
    }

    public static string RunIn(string data, params string[] commands)
    {
        var info = new ProcessStartInfo("dotnet") { RedirectStandardInput = true, RedirectStandardOutput = true };
        info.ArgumentList.Add(Path.Combine(AppContext.BaseDirectory, "Player.dll"));
        info.ArgumentList.Add("--data");
        info.ArgumentList.Add(data);
        using var player = Process.Start(info);
        player.StandardInput.Write(string.Join("\n", commands) + "\n");
        player.StandardInput.Close();
        string output = player.StandardOutput.ReadToEnd();
        player.WaitForExit();
        Assert.DoesNotContain("Exception", output);
        return output;
    }

    public static string Run(params string[] commands)
    {
        return RunIn(NewData(), commands);
    }

    /// <summary>The part of the output after the last command that starts with this text.</summary>
    public static string After(string output, string command)
    {
        return output.Substring(output.LastIndexOf("> " + command));
    }

    /// <summary>
    /// A data folder holding a save in PlayerData's format: guide step, wave, gold, gem index, gems, the towers
    /// (id, cell, level each), then the 24 talents as key and value.
    /// </summary>
    public static string Saved(int wave, int gold, int[] towers = null, int gems = 0, int gemIndex = 0, int guide = 3, int[] talents = null)
    {
        string dir = NewData();
        using var w = new BinaryWriter(File.Create(Path.Combine(dir, "PlayerData")));
        towers ??= new int[0];
        foreach (int v in new[] { guide, wave, gold, gemIndex, gems, towers.Length / 3 }.Concat(towers)) w.Write(v);
        for (int k = 1; k <= 24; k++) { w.Write(k); w.Write(talents != null && k <= talents.Length ? talents[k - 1] : 0); }
        return dir;
    }

    /// <summary>The save file of a data folder as ints.</summary>
    public static int[] ReadSave(string dir)
    {
        byte[] b = File.ReadAllBytes(Path.Combine(dir, "PlayerData"));
        return Enumerable.Range(0, b.Length / 4).Select(i => BitConverter.ToInt32(b, i * 4)).ToArray();
    }

    /// <summary>The commands N times over.</summary>
    public static string[] Repeat(int n, params string[] commands) => Enumerable.Repeat(string.Join("\n", commands), n).ToArray();

    /// <summary>What each run of the command printed, in order.</summary>
    public static string[] All(string output, string command) =>
        output.Split("> " + command + "\n").Skip(1).Select(s => s.Split("\n> ")[0].TrimEnd()).ToArray();

    /// <summary>The x, y of each object named NAME in a show listing, in order.</summary>
    public static List<(float x, float y)> Pos(string output, string name) =>
        Regex.Matches(output, Regex.Escape(name) + @" \((-?[\d.]+),(-?[\d.]+),").Select(m =>
            (float.Parse(m.Groups[1].Value, CultureInfo.InvariantCulture), float.Parse(m.Groups[2].Value, CultureInfo.InvariantCulture))).ToList();

    /// <summary>The text of the label NAME in a show listing.</summary>
    public static string Label(string output, string name)
    {
        Match m = Regex.Match(output, @"^\s*" + Regex.Escape(name) + @" \(\S*\)[^\n]* text=""([^""]*)""", RegexOptions.Multiline);
        Assert.True(m.Success, "no label " + name);
        return m.Groups[1].Value;
    }
}

/// <summary>
/// Fresh scene for in-process calls: nothing in the scene, a new data folder.
/// </summary>
public abstract class SceneTest
{
    protected SceneTest()
    {
        EngineHost.Reset();
        EngineHost.SetDataPath(Play.NewData());
    }
}
