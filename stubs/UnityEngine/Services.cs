// Stand-in for the Unity engine: its static services (log, saved prefs, random numbers, time,
// input, screen, application) and the enums and attributes the game names.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object message) { Write(message); }
        /// <summary>
        /// The context object is ignored here; Unity uses it to highlight that object when the
        /// message is selected in the Console.
        /// </summary>
        public static void Log(object message, Object context) { Write(message); }
        internal static void Write(object message) { Engine.Output.WriteLine(message); }
    }

    public static class PlayerPrefs
    {
        static Dictionary<string, int> ints = new Dictionary<string, int>();
        static Dictionary<string, string> strings = new Dictionary<string, string>();
        static string path;
        static bool dirty;

        class Saved
        {
            public Dictionary<string, int> ints { get; set; }
            public Dictionary<string, string> strings { get; set; }
        }

        internal static void Open(string file)
        {
            path = file;
            ints = new Dictionary<string, int>();
            strings = new Dictionary<string, string>();
            if (path != null && File.Exists(path))
            {
                Saved saved = JsonSerializer.Deserialize<Saved>(File.ReadAllText(path));
                ints = saved.ints ?? ints;
                strings = saved.strings ?? strings;
            }
        }

        internal static void Flush()
        {
            if (!dirty || path == null) return;
            File.WriteAllText(path, JsonSerializer.Serialize(new Saved { ints = ints, strings = strings }));
            dirty = false;
        }

        public static int GetInt(string key) { int v; return ints.TryGetValue(key, out v) ? v : 0; }
        public static void SetInt(string key, int value) { strings.Remove(key); ints[key] = value; dirty = true; }
        public static string GetString(string key) { string v; return strings.TryGetValue(key, out v) ? v : ""; }
        public static void SetString(string key, string value) { ints.Remove(key); strings[key] = value; dirty = true; }
        public static bool HasKey(string key) { return ints.ContainsKey(key) || strings.ContainsKey(key); }
        public static void DeleteAll() { ints.Clear(); strings.Clear(); dirty = true; }
        public static void Save() { Flush(); }

        internal static IEnumerable<KeyValuePair<string, string>> All()
        {
            foreach (var p in ints) yield return new KeyValuePair<string, string>(p.Key, p.Value.ToString());
            foreach (var p in strings) yield return new KeyValuePair<string, string>(p.Key, p.Value);
        }
    }

    public static class Random
    {
        static System.Random generator = new System.Random();

        internal static void Seed(int seed) { generator = new System.Random(seed); }

        public static int Range(int minInclusive, int maxExclusive)
        {
            return maxExclusive <= minInclusive ? minInclusive : minInclusive + generator.Next(maxExclusive - minInclusive);
        }

        public static float Range(float minInclusive, float maxInclusive)
        {
            return minInclusive + (maxInclusive - minInclusive) * (generator.Next((1 << 24) + 1) / (float)(1 << 24));
        }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float timeScale { get; set; } = 1f;
    }

    public enum TouchPhase { Began = 0, Moved = 1, Stationary = 2, Ended = 3, Canceled = 4 }

    public struct Touch
    {
        readonly Vector2 touchPosition;
        readonly TouchPhase touchPhase;

        internal Touch(Vector2 position, TouchPhase phase) { touchPosition = position; touchPhase = phase; }

        public Vector2 position { get { return touchPosition; } }
        public TouchPhase phase { get { return touchPhase; } }
    }

    public enum KeyCode { Escape = 27, Alpha1 = 49, A = 97, D = 100, JoystickButton9 = 339 }

    public static class Input
    {
        public static bool GetKeyDown(KeyCode key) { return Engine.keysDown.Contains(key); }
        public static bool GetKeyUp(KeyCode key) { return Engine.keysUp.Contains(key); }
        /// <summary>
        /// At most one touch exists here, so touchCount is 0 or 1 and GetTouch accepts only index
        /// 0; Unity reports every finger on the screen.
        /// </summary>
        public static int touchCount { get { return Engine.touch.HasValue ? 1 : 0; } }
        public static Touch GetTouch(int index)
        {
            if (index != 0 || !Engine.touch.HasValue) throw new ArgumentException("Index out of bounds.");
            return Engine.touch.Value;
        }
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed at 1920 pixels here; Unity returns the real screen or window height.
        /// </summary>
        public static int height { get { return 1920; } }
    }

    public enum RuntimePlatform { OSXPlayer = 1, IPhonePlayer = 8, Android = 11 }

    public enum SystemLanguage { English = 10, Portuguese = 28, Spanish = 34, Unknown = 42 }

    public static class Application
    {
        /// <summary>
        /// Always Android here; Unity reports the platform the player actually runs on.
        /// </summary>
        public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }

        // The phone's language, read from the machine's LANG setting.
        public static SystemLanguage systemLanguage
        {
            get
            {
                string lang = Environment.GetEnvironmentVariable("LANG") ?? "";
                if (lang.StartsWith("pt")) return SystemLanguage.Portuguese;
                if (lang.StartsWith("es")) return SystemLanguage.Spanish;
                if (lang.StartsWith("en") || lang == "" || lang.StartsWith("C") || lang.StartsWith("POSIX")) return SystemLanguage.English;
                return SystemLanguage.Unknown;
            }
        }

        /// <summary>
        /// Only prints the address here; Unity opens it in the browser or a matching app.
        /// </summary>
        public static void OpenURL(string url) { Debug.Write("Opening URL: " + url); }
    }

    public enum QualityLevel { Fastest = 0, Fast = 1 }

    public static class QualitySettings
    {
        public static QualityLevel currentLevel { get; set; }
    }

    public static class AudioListener
    {
        public static float volume { get; set; } = 1f;
    }

    // Editor drawing: there is no editor here, so nothing is drawn.
    public static class Gizmos
    {
        public static Color color { get; set; }
        public static void DrawCube(Vector3 center, Vector3 size) { }
        public static void DrawSphere(Vector3 center, float radius) { }
        public static void DrawMesh(Mesh mesh, Vector3 position) { }
        public static void DrawMesh(Mesh mesh, Vector3 position, Quaternion rotation, Vector3 scale) { }
    }

    public static class Resources
    {
        // The project ships no Resources folder, so every load finds nothing, as in Unity.
        public static T Load<T>(string path) where T : Object { return null; }
    }

    // The Android Java bridge: nothing to bridge to here.
    public class AndroidJavaObject
    {
    }

    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public class HeaderAttribute : Attribute
    {
        /// <summary>
        /// The heading is dropped here; Unity's attribute keeps it for the Inspector, as Unity's
        /// tooltip and range attributes keep theirs.
        /// </summary>
        public HeaderAttribute(string header) { }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class TooltipAttribute : Attribute
    {
        public TooltipAttribute(string tooltip) { }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class RangeAttribute : Attribute
    {
        public RangeAttribute(float min, float max) { }
    }
}
