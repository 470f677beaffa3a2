// Stand-in for the game engine: time, application, screen, logging, GUI labels, input and saved preferences.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float fixedDeltaTime = 0.02f;
        public static float time { get; internal set; }
        public static float timeScale = 1;

        internal static void Reset()
        {
            time = 0;
            timeScale = 1;
            deltaTime = fixedDeltaTime;
        }
    }

    public static class Application
    {
        public static int loadedLevel { get; internal set; }

        // The load happens at the end of the frame.
        public static void LoadLevel(int index) { Engine.pendingLoad = index; }
        public static void LoadLevel(string name) { Engine.pendingLoad = Engine.SceneIndex(name); }
        public static void Quit() { Engine.quitRequested = true; }
    }

    public static class Screen
    {
        public static int width { get; private set; }
        public static int height { get; private set; }

        /// <summary>
        /// Only the size is kept and the fullscreen argument is ignored, whereas Unity also
        /// switches between fullscreen and windowed mode.
        /// </summary>
        public static void SetResolution(int width, int height, bool fullscreen)
        {
            Screen.width = width;
            Screen.height = height;
        }
    }

    public static class Debug
    {
        public static void Log(object message) { Engine.Output("log: " + message); }
        public static void LogError(object message) { Engine.Output("error: " + message); }
        /// <summary>
        /// Does nothing here, while in Unity it pauses the editor.
        /// </summary>
        public static void Break() { }
        public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
    }

    public static class Gizmos
    {
        public static void DrawWireCube(Vector3 center, Vector3 size) { }
        public static void DrawWireSphere(Vector3 center, float radius) { }
    }

    public static class GUI
    {
        // Kept for the frame, for the start to show.
        public static void Label(Rect position, string text) { Engine.labels.Add(text); }
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public TouchPhase phase;
    }

    // The device: the start holds buttons by input name ("mouse0" for a mouse button, "touch" for a
    // finger), sets axes, the mouse and the pads' names; edges are the frames where holding starts or stops.
    public static class Input
    {
        public static readonly HashSet<string> Held = new HashSet<string>();
        public static readonly Dictionary<string, float> Axes = new Dictionary<string, float>();
        public static Vector3 mousePosition { get; set; }
        public static string[] JoystickNames = new string[0];
        static HashSet<string> now = new HashSet<string>(), before = new HashSet<string>();

        internal static void NextFrame()
        {
            before = now;
            now = new HashSet<string>(Held);
        }

        internal static void Reset()
        {
            Held.Clear();
            Axes.Clear();
            now.Clear();
            before.Clear();
            mousePosition = Vector3.zero;
            JoystickNames = new string[0];
        }

        // The engine throws for a button that the input settings lack; a null name never stands there.
        public static bool GetButton(string buttonName)
        {
            if (buttonName == null) throw new ArgumentException("Input Button  is not setup.");
            return now.Contains(buttonName);
        }

        public static bool GetButtonDown(string buttonName) { return GetButton(buttonName) && !before.Contains(buttonName); }
        public static bool GetButtonUp(string buttonName) { return !GetButton(buttonName) && before.Contains(buttonName); }
        /// <summary>
        /// An axis that was never set reads 0 here, whereas Unity throws an ArgumentException for
        /// an axis missing from the input settings.
        /// </summary>
        public static float GetAxis(string axisName) { float v; return Axes.TryGetValue(axisName, out v) ? v : 0; }
        public static bool GetMouseButtonDown(int button) { return GetButtonDown("mouse" + button); }
        public static string[] GetJoystickNames() { return (string[])JoystickNames.Clone(); }
        public static int touchCount { get { return now.Contains("touch") ? 1 : 0; } }

        /// <summary>
        /// The index is ignored, and the phase is only Began or Stationary: Stationary when "touch"
        /// was held the frame before, Began otherwise. Unity also reports Moved, Ended and
        /// Canceled.
        /// </summary>
        public static Touch GetTouch(int index)
        {
            return new Touch { phase = before.Contains("touch") ? TouchPhase.Stationary : TouchPhase.Began };
        }
    }

    // Kept in a plain text file, one "key<TAB>i|s<TAB>value" line each; read at first use, written on Save.
    public static class PlayerPrefs
    {
        static string path = "PlayerPrefs.txt";
        static Dictionary<string, object> values;

        public static string Path
        {
            get { return path; }
            set { path = value; values = null; }
        }

        static Dictionary<string, object> Values
        {
            get
            {
                if (values != null) return values;
                values = new Dictionary<string, object>();
                if (File.Exists(path))
                {
                    foreach (string line in File.ReadAllLines(path))
                    {
                        string[] parts = line.Split('\t');
                        if (parts.Length != 3) continue;
                        values[parts[0]] = parts[1] == "i" ? (object)int.Parse(parts[2], CultureInfo.InvariantCulture) : parts[2];
                    }
                }
                return values;
            }
        }

        public static bool HasKey(string key) { return Values.ContainsKey(key); }
        public static void DeleteKey(string key) { Values.Remove(key); }
        public static void SetInt(string key, int value) { Values[key] = value; }
        public static void SetString(string key, string value) { Values[key] = value; }

        public static int GetInt(string key, int defaultValue)
        {
            object v;
            return Values.TryGetValue(key, out v) && v is int ? (int)v : defaultValue;
        }

        public static string GetString(string key, string defaultValue)
        {
            object v;
            return Values.TryGetValue(key, out v) && v is string ? (string)v : defaultValue;
        }

        public static void Save()
        {
            var lines = new List<string>();
            foreach (var pair in Values)
                lines.Add(pair.Key + "\t" + (pair.Value is int ? "i\t" + ((int)pair.Value).ToString(CultureInfo.InvariantCulture) : "s\t" + pair.Value));
            File.WriteAllLines(path, lines);
        }
    }

    public static class LayerMask
    {
        public static int NameToLayer(string layerName) { return Array.IndexOf(Engine.layers, layerName); }
    }
}
