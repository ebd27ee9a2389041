// Stand-in for the Unity engine: time, input, saved preferences and level loading.
using System.Collections.Generic;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Time
    {
        public static float timeScale = 1f;
        public static float fixedDeltaTime = 0.02f;
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
        public static float timeSinceLevelLoad { get; internal set; }
        public static float realtimeSinceStartup { get; internal set; }
        public static int frameCount { get; internal set; }
    }

    public enum KeyCode { A, D, S, W, UpArrow, DownArrow, RightArrow, LeftArrow, Escape }

    /// <summary>A key that the host presses or releases reads as down or up for the next frame.</summary>
    public static class Input
    {
        public static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        static HashSet<KeyCode> down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
        static HashSet<KeyCode> pressed = new HashSet<KeyCode>(), released = new HashSet<KeyCode>();

        public static bool GetKeyDown(KeyCode key) => down.Contains(key);
        public static bool GetKeyUp(KeyCode key) => up.Contains(key);
        public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out var value) ? value : 0f;
        public static void Press(KeyCode key) => pressed.Add(key);
        public static void Release(KeyCode key) => released.Add(key);

        internal static void NextFrame()
        {
            (down, pressed, up, released) = (pressed, down, released, up);
            pressed.Clear();
            released.Clear();
        }
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Saved values live only in memory in this stub and are lost when the process ends, unlike
        /// Unity, which writes PlayerPrefs to disk.
        /// </summary>
        static readonly Dictionary<string, object> saved = new Dictionary<string, object>();

        public static int GetInt(string key, int defaultValue = 0) => saved.TryGetValue(key, out var v) && v is int i ? i : defaultValue;
        public static float GetFloat(string key, float defaultValue = 0f) => saved.TryGetValue(key, out var v) && v is float f ? f : defaultValue;
        public static string GetString(string key, string defaultValue = "") => saved.TryGetValue(key, out var v) && v is string s ? s : defaultValue;
        public static void SetInt(string key, int value) => saved[key] = value;
        public static void SetFloat(string key, float value) => saved[key] = value;
        public static void SetString(string key, string value) => saved[key] = value;
        public static void DeleteAll() => saved.Clear();
    }

    /// <summary>A level asked for loads at the end of the frame; levels holds their names in build order.</summary>
    public static class Application
    {
        public static string[] levels = new string[0];
        public static string loadedLevelName { get; internal set; }
        public static int loadedLevel { get; internal set; }

        public static void LoadLevel(int index) => LoadLevel(levels[index]);
        public static void LoadLevel(string name) => SceneManager.pending = name;
        /// <summary>
        /// Returns nothing here and loads at the end of the frame as LoadLevel does, unlike Unity,
        /// which returns an AsyncOperation and loads in the background.
        /// </summary>
        public static void LoadLevelAsync(string levelName) => LoadLevel(levelName);
    }
}
