using System;
using System.IO;
using UnityEngine;
using Xunit;

// The engine, the data folder and GameManager.WinCount are one per process: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>A fresh start of the program in its own data folder, driven by the start's commands.</summary>
public sealed class Run
{
    public readonly string DataPath;
    public string Screen;

    /// <summary>Starts the program; a given save is written to save.save first.</summary>
    public Run(string dataPath = null, string save = null)
    {
        DataPath = dataPath ?? Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
        Environment.SetEnvironmentVariable("GAME_DATA_PATH", DataPath);
        if (save != null)
        {
            Directory.CreateDirectory(DataPath);
            File.WriteAllText(Path.Combine(DataPath, "save.save"), save);
        }
        GameManager.WinCount = 0;
        Screen = Host.Boot();
    }

    public string Do(params string[] commands)
    {
        foreach (string command in commands)
        {
            Screen = Host.Do(command);
        }
        return Screen;
    }

    /// <summary>Picks the side whose wall figure is (or is not) the figure shown and returns that
    /// screen; a right pick then waits for the next step.</summary>
    public string Pick(bool correct = true)
    {
        bool leftMatches = GameScene.Player.WS.Figure1 == GameScene.Player.NowFigure;
        string picked = Do(leftMatches == correct ? "left" : "right");
        if (correct)
        {
            Do("wait 1.6");
        }
        return picked;
    }

    /// <summary>A save with this money and these world types bought, the last one selected.</summary>
    public static string Save(int money, bool[] worlds, bool[] textures = null, int skin = 0, int successes = 0)
    {
        string bools(bool[] b) => "[" + string.Join(",", Array.ConvertAll(b, x => x ? "true" : "false")) + "]";
        return $"{{\"money\":{money},\"WorldTypesBuy\":{bools(worlds)},\"NowSkin\":{skin},\"FigureTexture\":{bools(textures ?? new bool[3])},"
            + $"\"NowTexture\":0,\"Succeses\":{successes},\"MaxScore\":0}}";
    }

    public string Line(string start)
    {
        foreach (string line in Screen.Split(Environment.NewLine))
        {
            if (line.TrimStart().StartsWith(start))
            {
                return line.Trim();
            }
        }
        return null;
    }
}
