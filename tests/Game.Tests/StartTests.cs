using Xunit;

public class StartTests
{
    [Fact]
    public void TheGameStartsRunsAndQuits()
    {
        GameRun game = new GameRun();
        string screen = game.Do("screen", "wait 1", "quit");
        Assert.Contains("==", screen);
    }
}
