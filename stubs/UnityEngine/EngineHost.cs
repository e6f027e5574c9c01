// Stand-in for the Unity 4 engine: the host controls. Unity has none of these; the host program
// and the tests use them to run frames, give input and read what the game asked of the engine.
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("Tests")]
[assembly: InternalsVisibleTo("Host")]

namespace UnityEngine
{
    public static class EngineHost
    {
        // Empties the world: objects, time, input, scenes, resources and records.
        public static void Reset() { World.Reset(); }

        public static void Step(int frames = 1)
        {
            for (int i = 0; i < frames; i++) World.Step();
        }

        // Runs frames until the given seconds of real (unscaled) time have passed.
        public static void Run(float seconds) { Step((int)Math.Ceiling(seconds / World.FrameTime - 1e-3)); }

        public static void SetAxis(string axis, float value) { Input.s_axes[axis] = value; }

        // Down in the next frame, up in the one after.
        public static void Press(string button)
        {
            Input.s_queued.Add(button);
            Input.s_released.Add(button);
        }

        public static void Hold(string button, bool held)
        {
            if (held) Input.s_queued.Add(button); else Input.s_released.Add(button);
        }

        public static void PressKey(KeyCode key) { Input.s_keysQueued.Add(key); }

        public static void RegisterScene(int index, Action build) { World.s_scenes[index] = build; }

        // Loads a registered scene now, as the engine does at start-up.
        public static void LoadScene(int index)
        {
            World.s_pendingLevel = index;
            World.LoadPendingLevel();
        }

        // A game object registered here leaves the scene and becomes an asset (a prefab).
        public static void RegisterResource(string path, Object asset)
        {
            GameObject go = asset as GameObject;
            if (go != null)
            {
                World.MakeAsset(go);
                go.m_activeSelf = true;
            }
            World.s_resources[path] = asset;
        }

        public static void Click(string caption) { GUI.s_click = caption; }

        public static void SetDataPath(string path) { Application.s_dataPath = path; }

        public static IList<string> Labels { get { return GUI.s_labels; } }
        public static IList<int> LoadedLevels { get { return Application.s_loadedLevels; } }
        public static IList<string> OpenedUrls { get { return Application.s_openedUrls; } }
        public static bool QuitRequested { get { return Application.s_quit; } }
    }
}
