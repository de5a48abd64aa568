// Stand-in for the Unity engine: time, screen, saved prefs, scene loading, input, and the frame
// loop that the host (the example) drives: the Engine class is the host's part.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        public static float timeScale = 1;
        public static float deltaTime => timeScale / Engine.framesPerSecond;
    }

    public static class Screen
    {
        public static int width = 800;
        public static int height = 480;
        public static int sleepTimeout;
    }

    /// <summary>Kept in memory while the program runs.</summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, int> ints = new Dictionary<string, int>();

        public static int GetInt(string key) => ints.TryGetValue(key, out var value) ? value : 0;

        public static void SetInt(string key, int value)
        {
            ints[key] = value;
        }
    }

    public static class Application
    {
        public static int loadedLevel { get; internal set; }

        public static void LoadLevel(int index) => Engine.pending = index;

        public static void LoadLevel(string name) => Engine.pending = name;

        public static void Quit() => Engine.quit = true;

        public static void OpenURL(string url) => Console.WriteLine("open " + url);

        public static void CaptureScreenshot(string filename) => Console.WriteLine("screenshot " + filename);
    }

    public struct Touch
    {
        public Vector2 position;
    }

    /// <summary>What the host holds: fingers, buttons and the tilt; and a tap for the next GUI pass.</summary>
    public static class Input
    {
        public static Vector3 acceleration;
        static readonly List<Touch> fingers = new List<Touch>();
        static readonly HashSet<string> buttons = new HashSet<string>();

        public static Touch[] touches => fingers.ToArray();
        public static int touchCount => fingers.Count;

        public static bool GetButton(string buttonName) => buttons.Contains(buttonName);

        /// <summary>A tap at x, y from the top left, taken by the next GUI pass.</summary>
        public static void Tap(float x, float y) => GUI.tap = new Vector2(x, y);

        /// <summary>A finger down at x, y from the top left, until Release.</summary>
        public static void Hold(float x, float y) => fingers.Add(new Touch { position = new Vector2(x, Screen.height - y) });

        public static void Press(string buttonName) => buttons.Add(buttonName);

        public static void Release()
        {
            fingers.Clear();
            buttons.Clear();
        }
    }

    /// <summary>The host's part: scenes by index and name, the live objects and one frame at a time.</summary>
    public static class Engine
    {
        public const int framesPerSecond = 30;
        public static List<(string name, Action build)> scenes = new List<(string, Action)>();
        public static List<GameObject> objects = new List<GameObject>();
        public static bool quit;
        internal static List<GameObject> destroyed = new List<GameObject>();
        internal static List<Coroutine> coroutines = new List<Coroutine>();
        internal static object pending;
        internal static int frame;
        internal static double clock;

        /// <summary>Every object goes and the scene of that index or name is built.</summary>
        public static void Load(object level)
        {
            objects.Clear();
            destroyed.Clear();
            coroutines.Clear();
            Physics.touching.Clear();
            Application.loadedLevel = level is string name ? scenes.FindIndex(s => s.name == name) : (int)level;
            scenes[Application.loadedLevel].build();
        }

        public static void Frame()
        {
            frame++;
            clock += Time.deltaTime;
            foreach (var behaviour in Behaviours().Where(b => !b.awake))
            {
                behaviour.awake = true;
                behaviour.Receive("Awake", null);
            }
            foreach (var behaviour in Behaviours().Where(b => !b.started))
            {
                behaviour.started = true;
                behaviour.Receive("Start", null);
            }
            Physics.Step();
            foreach (var behaviour in Behaviours()) behaviour.Receive("Update", null);
            foreach (var coroutine in coroutines.ToArray()) coroutine.Step();
            GUI.drawn.Clear();
            foreach (var behaviour in Behaviours()) behaviour.Receive("OnGUI", null);
            GUI.tap = null;
            objects.RemoveAll(destroyed.Contains);
            destroyed.Clear();
            coroutines.RemoveAll(c => c.done || !objects.Contains(c.owner.gameObject));
            if (pending != null)
            {
                var level = pending;
                pending = null;
                Load(level);
            }
        }

        static MonoBehaviour[] Behaviours() => objects.SelectMany(o => o.components.OfType<MonoBehaviour>()).ToArray();
    }
}
