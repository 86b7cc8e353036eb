using System;
using System.IO;
using UnityEngine;
using Xunit;

// The engine's state is static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts the program afresh: an empty save, the game's statics at their start
/// values, and the main menu loaded by the start.</summary>
public abstract class Play
{
    protected Play()
    {
        Engine.Reset();
        PlayerPrefs.DeleteAll();
        StaticVariables.count = 0;
        StaticVariables.plow = StaticVariables.day = StaticVariables.showtime = StaticVariables.moneyincrease = false;
        Commands.Boot();
    }

    /// <summary>From the menu into the farm, on a save that holds these values.</summary>
    protected static void Farm(params (string key, int value)[] save)
    {
        foreach (var (key, value) in save) PlayerPrefs.SetInt(key, value);
        Run("click MainMenu Play_btnPressed", "wait 1");
        Assert.Equal("Day", Engine.scene);
    }

    protected static void Run(params string[] lines)
    {
        foreach (var line in lines) Commands.Run(line);
    }

    /// <summary>What the commands print, the ads' lines among it.</summary>
    protected static string Printed(params string[] lines)
    {
        var printed = new StringWriter();
        var console = Console.Out;
        Console.SetOut(printed);
        try
        {
            Run(lines);
        }
        finally
        {
            Console.SetOut(console);
        }
        return printed.ToString();
    }

    protected static GameObject Get(string name) => Commands.Find(name);
    protected static bool Shown(string name) => Get(name).activeSelf;
    protected static int Pref(string key) => PlayerPrefs.GetInt(key);
    protected static Rigidbody Body(string name) => Get(name).GetComponent<Rigidbody>();
    protected static RCCCarCamera Camera => Get("CarCamera").GetComponent<RCCCarCamera>();
}
