using System;
using System.IO;
using UnityEngine;
using Xunit;

// The engine stand-in and the game keep static state, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test plays the console player's own scenes, from a save folder of its own.
public abstract class PlayerTest {
    private readonly StringWriter output = new StringWriter();

    protected readonly string dataPath;

    protected PlayerTest () {
        Environment.SetEnvironmentVariable("XDG_DATA_HOME", Directory.CreateTempSubdirectory("game-test").FullName);
        dataPath = Application.persistentDataPath;
        Console.SetOut(output);
        NewRun();
    }

    // Starts the player again as a new process would: no money and no totals.
    protected static void NewRun () {
        ScoreManager.score = 0;
        StatManager.clicks = 0;
        StatManager.totalMoneyEarned = 0;
        Program.Start();
    }

    protected static void Run (params string[] lines) {
        foreach (string line in lines) {
            Program.Execute(line);
        }
    }

    // Waits for MainGame to load behind the intro, then taps through.
    protected static void EnterGame () {
        Run("wait 0.2", "tap IntroScreen", "wait 0.1");
    }

    // What the player printed since the last call.
    protected string Printed () {
        string printed = output.ToString();
        output.GetStringBuilder().Clear();
        return printed;
    }

    protected static T Get<T> (string name) where T : class {
        return GameObject.Find(name).GetComponent<T>();
    }
}
