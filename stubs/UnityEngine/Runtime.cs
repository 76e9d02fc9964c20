// A stand-in for the game engine, which can't be had here: time, screen, saved prefs, scene loading,
// input, the log and what a coroutine waits for. Only the members the game's scripts call.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime => 0.02f;
        public static float timeScale = 1;
        public static float time { get; internal set; }
    }

    public static class Screen
    {
        public static int width => 800;
        public static int height => 480;
        public static int sleepTimeout;
    }

    // Kept in memory for the process.
    public static class PlayerPrefs
    {
        internal static readonly SortedDictionary<string, int> values = new SortedDictionary<string, int>();

        public static int GetInt(string key) => values.TryGetValue(key, out int value) ? value : 0;

        public static void SetInt(string key, int value) => values[key] = value;
    }

    public static class Application
    {
        public static int loadedLevel { get; internal set; }

        // The scene changes at the end of the frame.
        public static void LoadLevel(int index) => Host.pendingLevel = index;

        // There is no browser here: the host records the address.
        public static void OpenURL(string url) => Host.Urls.Add(url);
    }

    public enum KeyCode
    {
        Escape = 27,
        Space = 32
    }

    public static class Input
    {
        public static bool GetKeyDown(KeyCode key) => Host.keysDown.Contains(key);

        public static bool GetKey(KeyCode key) => Host.keysHeld.ContainsKey(key);

        public static float GetAxis(string axisName) => Host.axes.TryGetValue(axisName, out float value) ? value : 0;
    }

    public static class Debug
    {
        public static void Log(object message) => Host.Log.Add(message.ToString());
    }

    public sealed class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public sealed class WaitForEndOfFrame
    {
    }
}
