/*
 * Starts the Player on a fresh data folder: the loading panel with its progress bar shows first,
 * then gives way to the login panel's buttons.
 */
using Xunit;

public class StartTests
{
    [Fact]
    public void StartShowsLoadingThenLogin()
    {
        string output = Play.Run("wait 0.1", "show UIRoot/LoadingUI", "wait 1", "show UIRoot");
        Assert.Contains("ProgressBar", Play.After(output, "show UIRoot/LoadingUI"));
        string login = Play.After(output, "show UIRoot");
        Assert.DoesNotContain("LoadingUI", login);
        Assert.Contains("StartBtn", login);
        Assert.Contains("NewGameBtn", login);
    }
}
