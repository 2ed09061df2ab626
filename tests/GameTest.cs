using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Launches the game through the host on a temporary prefs file, captures standard output, and
/// fails the test when a script threw during the frames.
/// </summary>
public abstract class GameTest : IDisposable
{
    protected readonly string Prefs = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid() + ".txt");
    protected readonly StringWriter Output = new StringWriter();
    protected GameHost Host;
    readonly TextWriter savedOut = Console.Out, savedError = Console.Error;

    protected GameTest()
    {
        Console.SetOut(Output);
        Console.SetError(TextWriter.Null);
    }

    public void Dispose()
    {
        Console.SetOut(savedOut);
        Console.SetError(savedError);
        File.Delete(Prefs);
        Assert.Empty(Engine.Errors);
    }

    /// <summary>A new start of the program on the same prefs file; the game's static counts start afresh as in a new process.</summary>
    protected void Launch(bool clearDataOnStart = false)
    {
        TrafficManager.TotalLanesCarCount = 0;
        Host = GameHost.Launch(Prefs, 1, clearDataOnStart);
    }

    protected void Do(params string[] lines)
    {
        foreach (string line in lines) Host.Command(line);
    }

    protected string Screen() { return Host.Screen(); }

    protected void ToGarage()
    {
        Launch();
        Do("wait 7", "click PlayButton");
    }

    protected void ToRace(string mode = "TwoWay")
    {
        ToGarage();
        Do("click NextButton", "click " + mode, "click Countryside", "wait 0.1");
    }

    protected static GameObject Named(string name)
    {
        foreach (Transform t in All<Transform>()) if (t.name == name) return t.gameObject;
        return null;
    }

    /// <summary>Every T in the running scene, active or not.</summary>
    protected static List<T> All<T>() where T : Component
    {
        List<T> found = new List<T>();
        Stack<Transform> open = new Stack<Transform>();
        foreach (GameObject root in Engine.Roots) open.Push(root.transform);
        while (open.Count > 0)
        {
            Transform t = open.Pop();
            found.AddRange(t.gameObject.GetComponents<T>());
            for (int i = 0; i < t.childCount; i++) open.Push(t.GetChild(i));
        }
        return found;
    }

    protected static int Coins { get { return PlayerPrefs.GetInt("PlayerCoinBalance"); } }
}
