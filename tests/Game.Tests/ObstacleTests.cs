using System;
using System.IO;
using System.Linq;
using Xunit;
using Xunit.Abstractions;

/// <summary>
/// Obstacles, pickups and buffs met in an endless run played from the menu (issue 10). A save with a
/// best score plays the main waves: sections 1, 104 (reflectors, stars, double gold, crate, shield and
/// wall), 105 (switch, rocket), 106 (puffer), 107 (gas, sprint).
/// </summary>
public class ObstacleTests
{
    readonly ITestOutputHelper m_out;
    public ObstacleTests(ITestOutputHelper output) { m_out = output; }

    static GameRun Run(string ints = "")
    {
        string path = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid() + ".json");
        Directory.CreateDirectory(Path.GetDirectoryName(path));
        File.WriteAllText(path, "{\"ints\":{\"Chapter_ID_1\":1,\"HistoryScore\":5" + ints + "}}");
        GameRun game = new GameRun(path);
        game.Do("wait 1", "tap Btn_InfiniteStart", "wait 1");
        return game;
    }

    static dynamic Player(GameRun game)
    {
        return game.Call("ZPlayerController", "instance");
    }

    [Fact]
    public void Probe()
    {
        GameRun game = Run();
        for (int i = 0; i < 14; i++)
        {
            dynamic p = Player(game);
            m_out.WriteLine(i + " " + p.m_playerType + " " + p.transform.position + " stars " + ((dynamic)game.Call("ZModuleManager", "GetGameDataModule")).StarCount);
            game.Do("tap", "wait 0.5");
        }
        m_out.WriteLine(game.Screen());
    }
}
