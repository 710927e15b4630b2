// The start command: starts the game and reads a player's commands from standard input.
using System;

public static class Program
{
    public static void Main()
    {
        Scenes.Start();
        Session session = new Session();
        Console.Write(session.Run("show"));
        string line;
        while (!session.Ended && (line = Console.ReadLine()) != null)
            Console.Write(session.Run(line));
    }
}
