using System;
using UnityEngine;

// The start: does the engine's part for the game's scripts. Scene 0 first, then one command a line
// from standard input, until its end or until the game quits; quitting saves PlayerPrefs.
public static class Program
{
    public static void Main()
    {
        Commands.Run("load 0");
        string line;
        while (!EngineHost.quit && (line = Console.ReadLine()) != null)
            Commands.Run(line);
        if (!EngineHost.quit)
            Application.Quit();
    }
}
