using System.Diagnostics;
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
