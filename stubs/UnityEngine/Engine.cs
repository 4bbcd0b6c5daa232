// Stand-in for the Unity engine: the few members that only the host, the tests and the other
// stand-ins use, to drive it. Nothing in the game calls them.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Engine
    {
        internal static int exceptions;
        internal static readonly List<KeyCode> keysDown = new List<KeyCode>();
        internal static readonly List<KeyCode> keysUp = new List<KeyCode>();
        internal static Touch? touch;

        /// <summary>Where Debug.Log writes; standard output unless a test swaps it.</summary>
        public static TextWriter Output = Console.Out;

        /// <summary>Exceptions thrown by game code and logged, as Unity logs them and goes on.</summary>
        public static int Exceptions { get { return exceptions; } }

        /// <summary>Scenes in build order: the first one registered is build index 0.</summary>
        public static void RegisterScene(string name, Action builder)
        {
            if (!Runtime.builders.ContainsKey(name)) Runtime.buildOrder.Add(name);
            Runtime.builders[name] = builder;
        }

        /// <summary>Unloads the current scene and builds this one at once.</summary>
        public static void LoadScene(string name) { Runtime.Build(name); }

        /// <summary>Closes the current scene, as quitting the app does.</summary>
        public static void UnloadScene() { Runtime.Quit(); }

        /// <summary>Keeps a hierarchy out of the scene, as a prefab asset for Instantiate.</summary>
        public static void MakePrefab(GameObject go) { Runtime.MakePrefab(go); }

        /// <summary>Runs one frame of deltaTime seconds of game time.</summary>
        public static void Step(float deltaTime)
        {
            Runtime.Frame(deltaTime);
            keysDown.Clear();
            keysUp.Clear();
            if (touch.HasValue && touch.Value.phase == TouchPhase.Ended) touch = null;
        }

        /// <summary>The finger on the screen for the next frame; Ended lifts it after that frame.</summary>
        public static void SetTouch(Vector2 position, TouchPhase phase) { touch = new Touch(position, phase); }

        public static void KeyDown(KeyCode key) { keysDown.Add(key); }

        public static void KeyUp(KeyCode key) { keysUp.Add(key); }

        public static void ApplicationPause(bool paused) { Runtime.SendApplicationPause(paused); }

        /// <summary>For the service stand-ins: runs the action on the next frame.</summary>
        public static void Later(Action action) { Runtime.Later(action); }

        public static void Seed(int seed) { Random.Seed(seed); }

        /// <summary>The file PlayerPrefs live in; null keeps them in memory.</summary>
        public static void UsePrefsFile(string path) { PlayerPrefs.Open(path); }

        /// <summary>Every saved key and its value.</summary>
        public static IEnumerable<KeyValuePair<string, string>> Prefs() { return PlayerPrefs.All(); }

        /// <summary>Every live component of type T in the scene, in creation order.</summary>
        public static List<T> FindAll<T>()
        {
            List<T> found = new List<T>();
            foreach (GameObject go in Runtime.objects.ToArray())
            {
                if (go.isDestroyed || !go.activeInHierarchy) continue;
                foreach (Component c in go.components)
                    if (c is T t && !c.isDestroyed) found.Add(t);
            }
            return found;
        }

        public static bool IsActive(GameObject go) { return go != null && go.activeInHierarchy; }
    }
}
