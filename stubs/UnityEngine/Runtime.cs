// Stand-in for the Unity 4 engine (UnityEngine): time, input, application, resources, screen,
// log, immediate-mode GUI and WWW. Plain C# written from the game's calls; no engine code.
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
    public static class Time
    {
        internal static float s_time;
        internal static float s_deltaTime;

        /// <summary>
        /// Time.time here stays the frame clock even inside FixedUpdate, unlike Unity, which
        /// returns the fixed-step time there.
        /// </summary>
        public static float time { get { return s_time; } }
        public static float deltaTime { get { return World.s_inFixedStep ? World.FixedTime : s_deltaTime; } }
        public static float timeScale = 1f;
    }

    public static class Debug
    {
        internal static List<string> s_log = new List<string>();

        public static void Log(object message)
        {
            s_log.Add(message == null ? "Null" : message.ToString());
        }
    }

    // The input device: the host says which buttons, keys and axes are down in each frame; one pad
    // is connected.
    public static class Input
    {
        internal static Dictionary<string, float> s_axes = new Dictionary<string, float>();
        internal static HashSet<string> s_queued = new HashSet<string>(), s_released = new HashSet<string>();
        internal static HashSet<string> s_held = new HashSet<string>(), s_down = new HashSet<string>(), s_up = new HashSet<string>();
        internal static HashSet<KeyCode> s_keysQueued = new HashSet<KeyCode>(), s_keysDown = new HashSet<KeyCode>();

        internal static void Reset()
        {
            s_axes.Clear();
            s_queued.Clear(); s_released.Clear(); s_held.Clear(); s_down.Clear(); s_up.Clear();
            s_keysQueued.Clear(); s_keysDown.Clear();
        }

        // Edges of the frame about to run: queued presses go down, queued releases go up.
        internal static void NextFrame()
        {
            s_down.Clear();
            s_up.Clear();
            HashSet<string> later = new HashSet<string>();
            foreach (string b in s_released) if (s_held.Remove(b)) s_up.Add(b); else if (s_queued.Contains(b)) later.Add(b);
            s_released = later;
            foreach (string b in s_queued) if (s_held.Add(b)) s_down.Add(b);
            s_queued.Clear();
            s_keysDown = s_keysQueued;
            s_keysQueued = new HashSet<KeyCode>();
        }

        public static float GetAxis(string axisName) { float v; return s_axes.TryGetValue(axisName, out v) ? v : 0f; }
        /// <summary>
        /// The raw axis is the same host value as GetAxis, unlike Unity, where GetAxis is smoothed
        /// and GetAxisRaw is not.
        /// </summary>
        public static float GetAxisRaw(string axisName) { return GetAxis(axisName); }
        public static bool GetButton(string buttonName) { return s_held.Contains(buttonName); }
        public static bool GetButtonDown(string buttonName) { return s_down.Contains(buttonName); }
        public static bool GetButtonUp(string buttonName) { return s_up.Contains(buttonName); }
        public static bool GetKeyDown(KeyCode key) { return s_keysDown.Contains(key); }
        public static string[] GetJoystickNames() { return new[] { "Controller (Gamepad)" }; }
    }

    public static class Application
    {
        internal static string s_dataPath;
        internal static List<int> s_loadedLevels = new List<int>();
        internal static List<string> s_openedUrls = new List<string>();
        internal static bool s_quit;

        internal static void Reset()
        {
            s_dataPath = AppContext.BaseDirectory.TrimEnd('/', '\\');
            s_loadedLevels.Clear();
            s_openedUrls.Clear();
            s_quit = false;
        }

        public static string dataPath { get { return s_dataPath ?? AppContext.BaseDirectory.TrimEnd('/', '\\'); } }

        // Takes effect at the end of the frame.
        public static void LoadLevel(int index)
        {
            s_loadedLevels.Add(index);
            World.s_pendingLevel = index;
        }

        /// <summary>
        /// OpenURL and Quit only record the request, unlike Unity, which opens the link or closes
        /// the player.
        /// </summary>
        public static void OpenURL(string url) { s_openedUrls.Add(url); }

        public static void Quit() { s_quit = true; }
    }

    public static class Resources
    {
        public static Object Load(string path)
        {
            Object o;
            return World.s_resources.TryGetValue(path, out o) ? o : null;
        }
    }

    public static class Screen
    {
        public static bool showCursor = true;
        /// <summary>
        /// The width is fixed, unlike Unity, which reports the window's size.
        /// </summary>
        public static int width = 1280;
    }

    public static class GUI
    {
        internal static string s_click;
        internal static List<string> s_labels = new List<string>();

        // True in the frame the host clicks this caption.
        public static bool Button(Rect position, string text)
        {
            // The rectangle is ignored and the host clicks by caption, unlike Unity, which hits
            // the button inside its rectangle.
            s_labels.Add(text);
            if (s_click != text) return false;
            s_click = null;
            return true;
        }
    }

    public static class GUILayout
    {
        public static void BeginHorizontal() { }
        public static void EndHorizontal() { }
        public static void Label(string text) { GUI.s_labels.Add(text); }
        public static bool Button(string text) { return GUI.Button(new Rect(), text); }
    }

    // A real HTTP GET; a coroutine that yields it waits until it is done.
    public sealed class WWW
    {
        static readonly HttpClient s_client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
        readonly Task<string> m_request;

        public WWW(string url)
        {
            m_request = s_client.GetStringAsync(url);
        }

        internal bool isDone { get { return m_request.IsCompleted; } }

        public string text
        {
            get
            {
                try { return m_request.GetAwaiter().GetResult(); }
                catch (Exception) { return ""; }
            }
        }

        public static string EscapeURL(string s) { return WebUtility.UrlEncode(s); }
    }
}

// src/ names this namespace (Unity's UI module) but uses nothing from it.
namespace UnityEngine.UI
{
    internal static class Module { }
}
