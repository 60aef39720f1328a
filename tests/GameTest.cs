using System;
using System.IO;
using UnityEngine;
using Xunit;

// The game's singletons are static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Starts the game as a new process would (the scripts' Instance fields empty, a new data folder)
// and drives it with the start's own lines.
public abstract class GameTest
{
    readonly string data = Directory.CreateTempSubdirectory().FullName;
    readonly StringWriter printed = new StringWriter();

    protected static GameManager Game => GameManager.Instance;
    protected static PlayerMove Car => PlayerMove.Instance;
    protected static string Screen => Play.Screen();
    protected string Printed => printed.ToString();

    protected void Launch(string settings = null, string cars = null)
    {
        if (settings != null)
            File.WriteAllText(Saved("settings"), settings);
        if (cars != null)
            File.WriteAllText(Saved("Cars"), cars);
        GameManager.Instance = null;
        AdMob.Instance = null;
        CarButtonManager.Instance = null;
        PlayerMove.Instance = null;
        CamMove.Instance = null;
        CarCostText.Instance = null;
        Console.SetOut(printed);
        Play.Begin(data);
    }

    // Returns what the lines printed.
    protected string Do(params string[] lines)
    {
        int from = printed.GetStringBuilder().Length;
        Play.Run(new StringReader(string.Join("\n", lines)));
        return Printed.Substring(from);
    }

    protected string Saved(string file) => Path.Combine(data, file + ".xml");

    protected string Read(string file) => File.ReadAllText(Saved(file));
}
