using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test is a fresh launch: the example's commands on the scenes it builds, run in a folder
// outside the repository, what they print kept to read.
public abstract class GameTest : IDisposable
{
    static readonly string folder = Directory.CreateTempSubdirectory("moto-rider").FullName;
    readonly TextWriter console = Console.Out;
    readonly StringWriter output = new StringWriter();

    protected GameTest()
    {
        Directory.SetCurrentDirectory(folder);
        EngineHost.Reset();
        ButtonScript.isGameFirst = 1;
        ButtonScript.isEscapePressed = false;
        ButtonScript.LevelNo = 0;
        MyGameController.isStart = false;
        MyGameController.Distance = 20;
        distanceCal.isGameOver = false;
        RMCRealisticMotorcycleController.mySpeed = 0;
        Console.SetOut(output);
    }

    public void Dispose() => Console.SetOut(console);

    // Runs the commands and returns what they printed.
    protected string Run(params string[] commands)
    {
        output.GetStringBuilder().Clear();
        foreach (string command in commands)
            Commands.Run(command);
        return output.ToString();
    }

    protected static GameObject Find(string name) => EngineHost.Objects.First(o => o.name == name);
    protected static bool Shown(string name) => Find(name).activeSelf;
    protected static string TextOf(string name) => Find(name).GetComponent<Text>().text;
}
