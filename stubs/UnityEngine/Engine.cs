// Stand-in for the game engine: the host side that a start uses to register scenes and run frames.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<KeyValuePair<float, Object>> destroyQueue = new List<KeyValuePair<float, Object>>();
        internal static readonly HashSet<string> tags = new HashSet<string> { "Untagged" };
        internal static readonly string[] layers = new string[32];
        internal static readonly List<string> labels = new List<string>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<Coroutine> endOfFrame = new List<Coroutine>();
        static readonly Dictionary<int, KeyValuePair<string, Action>> scenes = new Dictionary<int, KeyValuePair<string, Action>>();
        internal static bool building;
        internal static int? pendingLoad;
        internal static bool quitRequested;
        static float fixedAccumulator;

        public static int Frame { get; private set; }
        public static bool Quit { get; private set; }
        public static Action<string> Output = Console.WriteLine;
        public static Action<int> SceneLoaded;
        public static IList<string> Labels { get { return labels; } }

        public static void SetLayer(int index, string name) { layers[index] = name; }
        public static void DefineTag(string tag) { tags.Add(tag); }

        public static void RegisterScene(int index, string name, Action build)
        {
            scenes[index] = new KeyValuePair<string, Action>(name, build);
        }

        public static int SceneIndex(string name)
        {
            foreach (var scene in scenes)
                if (scene.Value.Key == name) return scene.Key;
            throw new ArgumentException("Scene '" + name + "' is not registered.");
        }

        public static string SceneName(int index) { return scenes[index].Key; }

        // Keeps a built object out of the running scene, as a prefab that only Instantiate copies.
        public static GameObject Prefab(GameObject go)
        {
            foreach (GameObject o in go.Tree())
            {
                o.isPrefab = true;
                objects.Remove(o);
            }
            return go;
        }

        // Clears every object and timer, then loads a scene as the game's first.
        public static void Start(int scene)
        {
            foreach (GameObject go in objects) Kill(go);
            objects.Clear();
            destroyQueue.Clear();
            coroutines.Clear();
            endOfFrame.Clear();
            labels.Clear();
            Physics.ignored.Clear();
            Physics.contacts.Clear();
            Input.Reset();
            Time.Reset();
            Screen.SetResolution(1280, 720, true);
            Frame = 0;
            fixedAccumulator = 0;
            Quit = quitRequested = false;
            pendingLoad = null;
            Load(scene, false);
        }

        // One frame: input edges, fixed steps, Update, coroutines, LateUpdate, OnGUI, end of frame,
        // destroys, then a pending scene load.
        public static void Step()
        {
            if (Quit) return;
            Frame++;
            Input.NextFrame();
            // Frame time here is fixed at fixedDeltaTime times timeScale rather than measured
            // between frames as in Unity, so at timeScale 1 each frame runs exactly one fixed step
            // and at 0 none.
            Time.deltaTime = Time.fixedDeltaTime * Time.timeScale;
            Time.time += Time.deltaTime;

            foreach (MonoBehaviour b in Behaviours())
            {
                if (!b.started && b.enabled && !b.destroyed)
                {
                    b.started = true;
                    b.Call("Start");
                }
            }

            float frameDelta = Time.deltaTime;
            fixedAccumulator += frameDelta;
            while (Time.timeScale > 0 && fixedAccumulator >= Time.fixedDeltaTime - 1e-6f)
            {
                fixedAccumulator -= Time.fixedDeltaTime;
                Time.deltaTime = Time.fixedDeltaTime;
                Send("FixedUpdate");
                Physics.Step();
            }
            Time.deltaTime = frameDelta;

            Send("Update");
            foreach (Coroutine co in coroutines.ToArray())
            {
                if (co.resumeFrame > 0 ? Frame >= co.resumeFrame : Time.time >= co.resumeAt - 1e-5f)
                {
                    coroutines.Remove(co);
                    Resume(co);
                }
            }
            Send("LateUpdate");
            labels.Clear();
            // OnGUI is sent once a frame here; Unity calls it at least twice a frame, for layout
            // and repaint, and again for each input event.
            Send("OnGUI");
            Coroutine[] waiting = endOfFrame.ToArray();
            endOfFrame.Clear();
            foreach (Coroutine co in waiting) Resume(co);

            Destroys();
            if (pendingLoad.HasValue)
            {
                int scene = pendingLoad.Value;
                pendingLoad = null;
                Load(scene, true);
            }
            if (quitRequested)
            {
                Send("OnApplicationQuit");
                Quit = true;
            }
        }

        static void Load(int index, bool notify)
        {
            foreach (GameObject go in objects.ToArray())
            {
                if (!go.transform.root.gameObject.keepOnLoad)
                {
                    Kill(go);
                    objects.Remove(go);
                }
            }
            coroutines.RemoveAll(co => co.owner.destroyed);
            Application.loadedLevel = index;
            int first = objects.Count;
            building = true;
            try { scenes[index].Value(); }
            finally { building = false; }
            Wake(objects.GetRange(first, objects.Count - first));
            if (notify) Send("OnLevelWasLoaded", index);
            // What the new scene destroyed while waking is gone before its first frame.
            Destroys();
            if (SceneLoaded != null) SceneLoaded(index);
        }

        internal static void Wake(IEnumerable<GameObject> list)
        {
            foreach (GameObject go in new List<GameObject>(list))
            {
                if (!go.activeInHierarchy || go.isPrefab) continue;
                foreach (Component c in go.components.ToArray())
                {
                    MonoBehaviour b = c as MonoBehaviour;
                    if ((object)b != null && !b.awoken && !b.destroyed)
                    {
                        b.awoken = true;
                        b.Call("Awake");
                    }
                }
            }
        }

        internal static IEnumerable<GameObject> Active()
        {
            foreach (GameObject go in objects.ToArray())
                if (go.activeInHierarchy) yield return go;
        }

        static List<MonoBehaviour> Behaviours()
        {
            var list = new List<MonoBehaviour>();
            foreach (GameObject go in Active())
                foreach (Component c in go.components)
                    if (c is MonoBehaviour) list.Add((MonoBehaviour)c);
            return list;
        }

        // A message to every enabled script on an active object; the per-frame ones only once it has started.
        static void Send(string message, params object[] args)
        {
            bool perFrame = message.EndsWith("Update") || message == "OnGUI";
            foreach (MonoBehaviour b in Behaviours())
                if (b.enabled && (b.started || !perFrame && b.awoken) && !b.destroyed && b.gameObject.activeInHierarchy) b.Call(message, args);
        }

        internal static void Resume(Coroutine co)
        {
            if (co.owner.destroyed || !co.owner.gameObject.activeInHierarchy) return;
            bool more;
            try { more = co.routine.MoveNext(); }
            catch (Exception e)
            {
                Debug.LogError(e.GetType().Name + ": " + e.Message + " in a coroutine of " + co.owner.GetType().Name);
                return;
            }
            if (!more) return;
            object current = co.routine.Current;
            if (current is WaitForEndOfFrame)
            {
                endOfFrame.Add(co);
                return;
            }
            WaitForSeconds wait = current as WaitForSeconds;
            co.resumeFrame = wait == null ? Frame + 1 : 0;
            co.resumeAt = wait == null ? 0 : Time.time + wait.seconds;
            coroutines.Add(co);
        }

        static void Destroys()
        {
            foreach (var entry in destroyQueue.ToArray())
            {
                if (entry.Key > Time.time + 1e-5f) continue;
                destroyQueue.Remove(entry);
                GameObject go = entry.Value as GameObject;
                if ((object)go == null)
                {
                    Component c = (Component)entry.Value;
                    c.destroyed = true;
                    c.gameObject.components.Remove(c);
                    continue;
                }
                if ((object)go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
                foreach (GameObject o in go.Tree())
                {
                    Kill(o);
                    objects.Remove(o);
                }
            }
            coroutines.RemoveAll(co => co.owner.destroyed);
            endOfFrame.RemoveAll(co => co.owner.destroyed);
        }

        static void Kill(GameObject go)
        {
            go.destroyed = true;
            foreach (Component c in go.components) c.destroyed = true;
        }
    }
}
