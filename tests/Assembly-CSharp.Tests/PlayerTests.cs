/// <summary>
/// Runs the player as Ann from the logo to the game scene's wait screen, then checks the log for
/// the logo scene load and the account name, and checks that the last screen belongs to SceneGame
/// and shows the wait indicator.
/// </summary>
public class PlayerTests
{
    [Fact]
    public void LogoToTopToGameWaitScreen()
    {
        var run = new PlayerRun { User = "Ann" };
        string output = run.Run(PlayerRun.ToGame);

        Assert.Contains("Loading scene SceneLogo", output);
        Assert.Contains("AccountText: \"Ann\"", output);
        string screen = PlayerRun.LastScreen(output);
        Assert.StartsWith("== SceneGame", screen);
        Assert.Contains("[IndicatorImage] game_play_indi_001", screen);
    }
}
