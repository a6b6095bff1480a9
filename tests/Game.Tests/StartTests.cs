using System.IO;
using Xunit;

public class StartTests
{
    /// <summary>The player starts the game, runs it and quits; what the game kept is saved at quit.</summary>
    [Fact]
    public void TheGameStartsRunsAndSavesItsPrefsAtQuit()
    {
        GameRun game = new GameRun();
        game.Do("wait 1", "quit");
        Assert.Contains("GameStartTimes", File.ReadAllText(game.PrefsPath));
        Assert.Equal(0, game.Errors);
    }
}
