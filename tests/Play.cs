using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Drives the game through the host: a new run from "start", typed commands, what is shown.</summary>
static class Play
{
    static StringWriter output;

    public static void Boot(Action setPrefs = null)
    {
        PlayerPrefs.DeleteAll();
        setPrefs?.Invoke();
        output = new StringWriter();
        Console.SetOut(output);
        Host.Boot();
    }

    /// <summary>Runs the commands and returns what they printed.</summary>
    public static string Do(params string[] commands)
    {
        output.GetStringBuilder().Clear();
        foreach (var c in commands) Host.Command(c);
        return output.ToString();
    }

    /// <summary>The game scene in that mode, as the menu's start button leaves it.</summary>
    public static void StartMode(int type)
    {
        PlayerPrefs.SetInt("type", type);
        Do("scene game", "");
    }

    /// <summary>Plays on until the point label shows that many walls survived.</summary>
    public static void PlayTo(int points)
    {
        for (int i = 0; i < 4000 && Text("pointLabel") != points.ToString(); i++) Host.Command("");
        Assert.Equal(points.ToString(), Text("pointLabel"));
    }

    public static GameObject Find(string name) => GameObject.Find(name);
    public static string Text(string name) => Find(name).GetComponent<UILabel>().text;
}
