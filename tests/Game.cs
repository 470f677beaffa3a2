/*
 * Wraps one run of a scene. The constructor writes the given preference lines to a new temporary
 * file, points PlayerPrefs at that file, clears the recorded analytics calls and starts a Runner
 * on the scene index, and Do then feeds it input lines in order. Static helpers read scene
 * objects, level state and recorded calls. Tests run one at a time because all of these share
 * static state.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// A scene registered by play/, driven by the start's own input lines, with PlayerPrefs in a temporary file.
public sealed class Game : IDisposable
{
    public readonly List<string> Output = new List<string>();
    readonly Runner runner;
    readonly string prefs = Path.GetTempFileName();

    public Game(int scene, params string[] savedPrefs)
    {
        File.WriteAllLines(prefs, savedPrefs);
        // Setting Path drops the cached values, so the file just written is read on first use.
        PlayerPrefs.Path = prefs;
        FlurryAgent.Instance.Calls.Clear();
        runner = new Runner(Output.Add);
        runner.Start(scene);
    }

    public Game Do(params string[] lines)
    {
        foreach (string line in lines) runner.Do(line);
        return this;
    }

    public bool Shows(string text) { return Output.Any(line => line.EndsWith(text)); }

    public static GameObject Find(string name) { return GameObject.Find(name); }

    public static T Find<T>(string name) where T : Component { return GameObject.Find(name).GetComponent<T>(); }

    public static LevelState Level { get { return LevelState.Instance; } }

    public static List<string> Events { get { return FlurryAgent.Instance.Calls.Select(c => c.EventName).ToList(); } }

    public static Dictionary<string, string> Parameters(string eventName)
    {
        return FlurryAgent.Instance.Calls.Last(c => c.EventName == eventName).Parameters;
    }

    public void Dispose() { File.Delete(prefs); }
}
