// Stand-in for the Unity player's entry point: starts the game and reads commands, one a line, from standard input.
using System;

public static class Program
{
    public static int Main()
    {
        PlayerSession session = new PlayerSession(Console.Out);
        session.Boot();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            if (!session.Run(line))
                return 0;
        }
        session.Quit();
        return 0;
    }
}
