// The start: does the engine's part and no more. It registers the scenes, feeds input from a script
// (one step a line, see README.md) and runs frames, printing what the screen shows as it changes.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using UnityEngine;

public class Runner
{
    readonly Action<string> output;
    /// <summary>
    /// What was last printed for each text mesh key, so Show prints only new, changed or vanished
    /// texts.
    /// </summary>
    Dictionary<string, string> shown = new Dictionary<string, string>();
    string labels = string.Empty;
    string state = string.Empty;

    public Runner(Action<string> output)
    {
        this.output = output;
        Scenes.Register();
        Engine.Output = line => output(Engine.Frame + " " + line);
        Engine.SceneLoaded = index => output(Engine.Frame + " scene " + index + " " + Engine.SceneName(index));
    }

    public void Start(int scene)
    {
        // A fixed seed makes the random sequence repeat, so one script gives the same output on
        // every run.
        UnityEngine.Random.seed = 1;
        Engine.Start(scene);
    }

    // One line of the input script.
    public void Do(string line)
    {
        // Text after # is a comment; blank lines, and all lines once the engine has quit, do
        // nothing.
        line = line.Split('#')[0].Trim();
        if (line.Length == 0 || Engine.Quit) return;
        string[] words = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
        switch (words[0])
        {
            case "pads":
                // Uses the whole line, so names keep their spaces: "pads A 1;B" gives "A 1" and
                // "B", and a bare "pads" gives none.
                Input.JoystickNames = line.Length > 4 ? line.Substring(5).Split(';') : new string[0];
                return;
            // Buys the item named by the second word through the scene's OuyaHandler and prints
            // the result without stepping a frame.
            case "buy":
                ((OuyaHandler)UnityEngine.Object.FindObjectOfType(typeof(OuyaHandler))).PurchaseItem(words[1]);
                Show();
                return;
        }
        // Each step line replaces the whole input, so a button or axis not named on it is
        // released.
        Input.Held.Clear();
        Input.Axes.Clear();
        // Each further word is a held button ("Jump"), an axis ("Player1X=0.5") or the mouse
        // ("mouse=100,200").
        for (int i = 1; i < words.Length; i++)
        {
            string[] pair = words[i].Split('=');
            if (pair.Length == 1) Input.Held.Add(pair[0]);
            else if (pair[0] == "mouse")
            {
                string[] xy = pair[1].Split(',');
                Input.mousePosition = new Vector3(Number(xy[0]), Number(xy[1]), 0);
            }
            else Input.Axes[pair[0]] = Number(pair[1]);
        }
        int frames = int.Parse(words[0], CultureInfo.InvariantCulture);
        // Prints after every frame so each change carries the frame it happened in; stops early
        // once a frame quits.
        for (int i = 0; i < frames && !Engine.Quit; i++)
        {
            Engine.Step();
            Show();
        }
    }

    static float Number(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

    // Active text meshes that are not faded out, GUI labels and the level state, where they changed.
    void Show()
    {
        var now = new Dictionary<string, string>();
        foreach (TextMesh mesh in UnityEngine.Object.FindObjectsOfType(typeof(TextMesh)))
        {
            Renderer r = mesh.renderer;
            // Blank text, a disabled renderer or a material alpha of zero or less hides a mesh; a
            // mesh with no renderer is shown.
            if (mesh.text.Trim().Length == 0 || r != null && (!r.enabled || r.material.color.a <= 0)) continue;
            string key = mesh.name;
            // Equal names become Name, Name#2, Name#3 in the order the meshes are found.
            for (int n = 2; now.ContainsKey(key); n++) key = mesh.name + "#" + n;
            now[key] = mesh.text.Trim().Replace("\n", " / ");
        }
        foreach (var pair in now)
        {
            string old;
            if (!shown.TryGetValue(pair.Key, out old) || old != pair.Value) output(Engine.Frame + " " + pair.Key + ": " + pair.Value);
        }
        foreach (string key in shown.Keys)
            if (!now.ContainsKey(key)) output(Engine.Frame + " " + key + ": -");
        shown = now;

        string newLabels = string.Join(" | ", Engine.Labels);
        if (newLabels != labels) output(Engine.Frame + " labels: " + newLabels);
        labels = newLabels;

        string newState = LevelState.Instance != null ? LevelState.Instance.State.ToString() : string.Empty;
        // An empty state is never printed, but storing it means the same state prints again when
        // it comes back.
        if (newState != state && newState.Length > 0) output(Engine.Frame + " state: " + newState);
        state = newState;
        if (Engine.Quit) output(Engine.Frame + " quit");
    }

    // play [scene index or name] < script
    public static void Main(string[] args)
    {
        var runner = new Runner(Console.WriteLine);
        int scene = 0;
        // A number is taken as the scene index, other text as a registered scene name; no argument
        // starts scene 0.
        if (args.Length > 0 && !int.TryParse(args[0], out scene)) scene = Engine.SceneIndex(args[0]);
        runner.Start(scene);
        string line;
        while ((line = Console.In.ReadLine()) != null && !Engine.Quit) runner.Do(line);
    }
}
