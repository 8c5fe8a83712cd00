// Stand-in for the Unity engine's runtime services: Time, Input, Application, Screen,
// PlayerPrefs, Debug and WaitForSeconds. Their values come from the frames and input that Host
// runs and feeds.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
    public static class Time
    {
        public static float time { get { return (float)Host.time; } }
        public static float deltaTime { get; internal set; }
        public static float timeSinceLevelLoad { get { return (float)(Host.time - Host.levelLoadTime); } }

        /// <summary>Game time runs at this rate; frames at 0 take no time.</summary>
        public static float timeScale = 1;
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public Vector2 position;
        public TouchPhase phase;
    }

    /// <summary>
    /// Only None and Escape exist in this stub; Unity's KeyCode names every key.
    /// </summary>
    public enum KeyCode { None, Escape }

    /// <summary>What the host fed for this frame.</summary>
    public static class Input
    {
        internal static bool down, up, held;
        internal static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
        internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

        public static Vector3 mousePosition { get; internal set; }
        public static Touch[] touches { get; internal set; } = new Touch[0];
        public static Vector3 acceleration { get; internal set; }
        public static int touchCount { get { return touches.Length; } }

        /// <summary>
        /// Only button 0 is tracked in this stub, and any other button gives false, whereas Unity
        /// also reports the right and middle buttons.
        /// </summary>
        public static bool GetMouseButtonDown(int button) { return button == 0 && down; }
        public static bool GetMouseButton(int button) { return button == 0 && held; }
        public static bool GetMouseButtonUp(int button) { return button == 0 && up; }
        public static Touch GetTouch(int index) { return touches[index]; }
        public static bool GetKeyDown(KeyCode key) { return keys.Contains(key); }

        public static float GetAxis(string axisName)
        {
            float value;
            return axes.TryGetValue(axisName, out value) ? value : 0;
        }

        internal static void Clear()
        {
            down = up = held = false;
            keys.Clear();
            touches = new Touch[0];
        }
    }

    public enum RuntimePlatform { OSXEditor, WindowsEditor, OSXWebPlayer, WindowsWebPlayer, IPhonePlayer, Android }

    public static class Application
    {
        public static RuntimePlatform platform { get { return Host.Platform; } }

        public static bool isEditor
        {
            get { return platform == RuntimePlatform.OSXEditor || platform == RuntimePlatform.WindowsEditor; }
        }

        public static bool isWebPlayer
        {
            get { return platform == RuntimePlatform.OSXWebPlayer || platform == RuntimePlatform.WindowsWebPlayer; }
        }

        public static int loadedLevel { get { return Host.loadedLevel; } }

        /// <summary>Takes effect at the end of the frame.</summary>
        public static void LoadLevel(string name) { Host.pendingLevel = name; }

        /// <summary>
        /// This stub only prints the address to the host's output, where Unity opens it in the
        /// browser.
        /// </summary>
        public static void OpenURL(string url) { Host.Print("open url: " + url); }

        /// <summary>
        /// Unity ends the player here, though not in the editor; this stub only sets a flag and
        /// prints.
        /// </summary>
        public static void Quit()
        {
            Host.QuitRequested = true;
            Host.Print("quit");
        }
    }

    public static class Screen
    {
        public static int width { get { return Host.ScreenWidth; } }
        public static int height { get { return Host.ScreenHeight; } }
        public static int sleepTimeout = SleepTimeout.SystemSetting;
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
        public const int SystemSetting = -2;
    }

    /// <summary>Strings and ints by key, written to the host's text file at every change, one
    /// "key=i:value" or "key=s:value" a line; with no file they stay in memory.</summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();
        static string file;

        internal static void Open(string path)
        {
            values.Clear();
            file = path;
            if (path == null || !File.Exists(path)) return;
            foreach (string line in File.ReadAllLines(path))
            {
                int eq = line.IndexOf('=');
                if (eq < 0 || line.Length < eq + 3) continue;
                string key = line.Substring(0, eq), value = line.Substring(eq + 3);
                if (line[eq + 1] == 'i') values[key] = int.Parse(value, CultureInfo.InvariantCulture);
                else values[key] = value;
            }
        }

        public static int GetInt(string key, int defaultValue)
        {
            object v;
            return values.TryGetValue(key, out v) && v is int ? (int)v : defaultValue;
        }

        public static string GetString(string key, string defaultValue)
        {
            object v;
            return values.TryGetValue(key, out v) && v is string ? (string)v : defaultValue;
        }

        public static void SetInt(string key, int value) { Set(key, value); }

        public static void SetString(string key, string value) { Set(key, value); }

        static void Set(string key, object value)
        {
            values[key] = value;
            if (file == null) return;
            List<string> lines = new List<string>();
            foreach (KeyValuePair<string, object> kv in values)
                lines.Add(kv.Key + "=" + (kv.Value is int ? "i:" : "s:") + kv.Value);
            File.WriteAllLines(file, lines);
        }
    }

    public static class Debug
    {
        public static void Log(object message) { Host.Print(message != null ? message.ToString() : "Null"); }
    }

    /// <summary>Resumes the coroutine once this much scaled game time has passed.</summary>
    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
}
