// Stand-in for the Unity engine: the player loop. It calls the messages by name (Awake, OnEnable,
// Start, Update, OnDisable, OnDestroy, OnApplicationPause), runs coroutines and Invokes in scaled
// time, destroys objects at the end of the frame and swaps scenes through the host's builders.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Unity's player loop, driven from Engine. Each Frame starts new behaviours, calls Update,
    /// fires due Invokes, resumes coroutines and runs queued actions, then destroys pending objects
    /// and swaps in a requested scene. Messages are found by name and parameter count and run
    /// through Run, which logs and counts an exception the way Unity logs it and goes on.
    /// </summary>
    internal static class Runtime
    {
        internal class Routine
        {
            internal MonoBehaviour owner;
            internal IEnumerator iterator;
            internal string name;
            internal long frame;
            internal double time;
            internal bool stopped;
        }

        class Invocation
        {
            internal MonoBehaviour target;
            internal MethodInfo method;
            internal double due;
            internal float repeat;
            internal bool done;
        }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<Routine> routines = new List<Routine>();
        static readonly List<Invocation> invocations = new List<Invocation>();
        static readonly List<Object> pendingDestroy = new List<Object>();
        static readonly List<Action> later = new List<Action>();
        static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
        internal static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
        internal static readonly List<string> buildOrder = new List<string>();
        internal static string activeScene = "";
        static string pendingScene;
        static int suspended;
        internal static long frame;
        internal static double now;
        const double Epsilon = 1e-6;

        internal static void Register(GameObject go) { objects.Add(go); }

        internal static MethodInfo FindMethod(Type type, string name, int parameters)
        {
            string key = type.FullName + "." + name + "/" + parameters;
            MethodInfo found;
            if (methods.TryGetValue(key, out found)) return found;
            for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (m.Name == name && m.GetParameters().Length == parameters) { found = m; break; }
                }
                if (found != null) break;
            }
            methods[key] = found;
            return found;
        }

        internal static void Call(Component c, string message, params object[] args)
        {
            if (!(c is MonoBehaviour)) return;
            MethodInfo m = FindMethod(c.GetType(), message, args.Length);
            // The return value is dropped, so an IEnumerator Start never runs its body here,
            // unlike Unity, which starts it as a coroutine.
            if (m != null) Run(() => m.Invoke(c, args.Length == 0 ? null : args));
        }

        static void Run(Action action)
        {
            try { action(); }
            catch (Exception e)
            {
                Exception inner = e is TargetInvocationException && e.InnerException != null ? e.InnerException : e;
                Engine.exceptions++;
                Debug.Write(inner.GetType().Name + ": " + inner.Message + "\n" + inner.StackTrace);
            }
        }

        static void Collect(GameObject go, List<GameObject> into)
        {
            into.Add(go);
            foreach (Transform child in go.transform.children.ToArray()) Collect(child.go, into);
        }

        // Brings every component under go in line with its active and enabled state.
        internal static void Refresh(GameObject go)
        {
            if (suspended > 0 || go.isPrefab || go.dying || go.isDestroyed) return;
            RefreshTree(go);
            foreach (Routine r in routines)
                if (!r.stopped && !r.owner.go.activeInHierarchy) r.stopped = true;
        }

        static void RefreshTree(GameObject go)
        {
            if (go.isDestroyed || go.dying) return;
            foreach (Component c in go.components.ToArray())
            {
                if (c.isDestroyed || c.go != go) continue;
                bool active = go.activeInHierarchy;
                if (active && !c.awoken)
                {
                    c.awoken = true;
                    Call(c, "Awake");
                }
                bool wanted = go.activeInHierarchy && c is Behaviour b && b.enabled && !c.isDestroyed;
                if (wanted && !c.onEnableCalled)
                {
                    c.onEnableCalled = true;
                    Call(c, "OnEnable");
                }
                else if (!wanted && c.onEnableCalled)
                {
                    c.onEnableCalled = false;
                    Call(c, "OnDisable");
                }
            }
            foreach (Transform child in go.transform.children.ToArray()) RefreshTree(child.go);
        }

        internal static void Reparented(GameObject go) { Refresh(go); }

        internal static void InitSerialized(Component c)
        {
            foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
            {
                if (f.GetValue(c) != null) continue;
                Type t = f.FieldType;
                if (t.IsArray) f.SetValue(c, Array.CreateInstance(t.GetElementType(), 0));
                else if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) f.SetValue(c, Activator.CreateInstance(t));
                else if (t == typeof(string)) f.SetValue(c, "");
            }
        }

        internal static Transform TransformOf(Object o)
        {
            return o is GameObject g ? g.transform : ((Component)o).transform;
        }

        internal static T Clone<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object
        {
            GameObject source = original is GameObject g ? g : ((Component)(Object)original).go;
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            List<Component[]> pairs = new List<Component[]>();
            suspended++;
            GameObject root;
            try
            {
                root = CloneTree(source, map, pairs);
                foreach (Component[] pair in pairs) CopyFields(pair[0], pair[1], map);
                root.name = source.name + "(Clone)";
                if (parent != null) root.transform.SetParent(parent, false);
                root.transform.localPosition = position;
                root.transform.SetLocalRotation(rotation);
            }
            finally { suspended--; }
            Refresh(root);
            return (T)map[original];
        }

        static GameObject CloneTree(GameObject source, Dictionary<Object, Object> map, List<Component[]> pairs)
        {
            GameObject copy = new GameObject();
            copy.name = source.name;
            copy.tag = source.tag;
            copy.layer = source.layer;
            copy.active = source.active;
            Transform from = source.transform;
            if (from is RectTransform) copy.AttachTransform(new RectTransform());
            Transform to = copy.transform;
            to.localPosition = from.localPosition;
            to.SetLocalRotation(from.localRotation);
            to.localScale = from.localScale;
            map[source] = copy;
            map[from] = to;
            pairs.Add(new Component[] { from, to });
            for (int i = 1; i < source.components.Count; i++)
            {
                Component c = (Component)Activator.CreateInstance(source.components[i].GetType());
                c.go = copy;
                copy.components.Add(c);
                map[source.components[i]] = c;
                pairs.Add(new Component[] { source.components[i], c });
            }
            foreach (Transform child in from.children)
                CloneTree(child.go, map, pairs).transform.SetParent(to, false);
            return copy;
        }

        // Copies what Unity serializes: public fields of the game's components, all state of the
        // engine's own components; references inside the copied hierarchy point into the copy.
        static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            for (Type t = from.GetType(); t != typeof(Component) && t != typeof(Transform); t = t.BaseType)
            {
                bool engine = t.Assembly == typeof(Runtime).Assembly;
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    // Only public fields of game components are copied; Unity also copies private
                    // fields marked SerializeField.
                    if (engine || f.IsPublic) f.SetValue(to, Remap(f.GetValue(from), map));
                }
            }
        }

        static object Remap(object value, Dictionary<Object, Object> map)
        {
            Object o = value as Object;
            if ((object)o != null) { Object m; return map.TryGetValue(o, out m) ? m : o; }
            if (value is Array array)
            {
                Array copy = (Array)array.Clone();
                for (int i = 0; i < copy.Length; i++) copy.SetValue(Remap(array.GetValue(i), map), i);
                return copy;
            }
            if (value is IList list && value.GetType().IsGenericType)
            {
                IList copy = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in list) copy.Add(Remap(item, map));
                return copy;
            }
            // Other reference values, such as an instance of a Serializable class, end up shared
            // by the original and the copy here; Unity serializes such a field by value, so the
            // clone gets its own.
            return value;
        }

        internal static void MakePrefab(GameObject go)
        {
            List<GameObject> all = new List<GameObject>();
            Collect(go, all);
            foreach (GameObject g in all) { g.isPrefab = true; objects.Remove(g); }
        }

        internal static void Destroy(Object obj)
        {
            if (obj == null || pendingDestroy.Contains(obj)) return;
            if (obj is GameObject g && (g.dying || g.isPrefab)) return;
            pendingDestroy.Add(obj);
        }

        static void DestroyNow(Object obj)
        {
            if (obj.isDestroyed) return;
            // A Transform falls through to the last branch and is only marked destroyed while its
            // GameObject stays; Unity refuses to destroy a Transform and logs an error.
            if (obj is GameObject root)
            {
                List<GameObject> all = new List<GameObject>();
                Collect(root, all);
                foreach (GameObject go in all) go.dying = true;
                foreach (GameObject go in all)
                    foreach (Component c in go.components.ToArray())
                        if (c.onEnableCalled) { c.onEnableCalled = false; Call(c, "OnDisable"); }
                foreach (GameObject go in all)
                    foreach (Component c in go.components.ToArray())
                        if (c.awoken) Call(c, "OnDestroy");
                if (root.transform.parent != null) root.transform.parent.children.Remove(root.transform);
                foreach (GameObject go in all)
                {
                    go.isDestroyed = true;
                    foreach (Component c in go.components) c.isDestroyed = true;
                    objects.Remove(go);
                }
            }
            else if (obj is Component c && !(obj is Transform))
            {
                if (c.onEnableCalled) { c.onEnableCalled = false; Call(c, "OnDisable"); }
                if (c.awoken) Call(c, "OnDestroy");
                c.isDestroyed = true;
                c.go.components.Remove(c);
            }
            else obj.isDestroyed = true;
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator iterator, string name)
        {
            if (!owner.go.activeInHierarchy)
            {
                Debug.Write("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return null;
            }
            Routine r = new Routine { owner = owner, iterator = iterator, name = name };
            if (Advance(r)) routines.Add(r);
            return new Coroutine();
        }

        static bool Advance(Routine r)
        {
            bool more = false;
            Run(() => more = r.iterator.MoveNext());
            if (!more) return false;
            // Only WaitForSeconds waits for time. Any other yielded value, a Coroutine or nested
            // IEnumerator included, resumes the routine on the next frame, whereas Unity waits for
            // a yielded coroutine to finish.
            WaitForSeconds wait = r.iterator.Current as WaitForSeconds;
            r.frame = frame + 1;
            r.time = wait == null ? 0 : now + wait.seconds;
            return true;
        }

        internal static void StopCoroutine(MonoBehaviour owner, string name)
        {
            foreach (Routine r in routines)
                if (r.owner == owner && r.name == name) r.stopped = true;
        }

        internal static void Invoke(MonoBehaviour target, string methodName, float time, float repeat)
        {
            MethodInfo m = FindMethod(target.GetType(), methodName, 0);
            if (m == null)
            {
                Debug.Write("Trying to Invoke method: " + target.GetType().Name + "." + methodName + " couldn't be called.");
                return;
            }
            invocations.Add(new Invocation { target = target, method = m, due = now + time, repeat = repeat });
        }

        internal static void Later(Action action) { later.Add(action); }

        internal static void LoadScene(string name)
        {
            if (!builders.ContainsKey(name))
            {
                Debug.Write("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings.");
                return;
            }
            pendingScene = name;
        }

        internal static void Unload()
        {
            foreach (GameObject go in objects.ToArray())
                if (go.transform.parent == null && !go.isDestroyed) DestroyNow(go);
            routines.Clear();
            invocations.Clear();
            pendingDestroy.Clear();
        }

        internal static void Quit()
        {
            Unload();
            later.Clear();
        }

        internal static void Build(string name)
        {
            Unload();
            activeScene = name;
            suspended++;
            try { builders[name](); }
            finally { suspended--; }
            foreach (GameObject go in objects.ToArray())
                if (go.transform.parent == null) Refresh(go);
            StartAll();
        }

        internal static void Frame(float deltaTime)
        {
            frame++;
            Time.deltaTime = deltaTime * Time.timeScale;
            now += Time.deltaTime;
            StartAll();

            // Only Update is sent each frame; LateUpdate and FixedUpdate are never called here,
            // unlike Unity.
            foreach (MonoBehaviour mb in Behaviours())
                if (mb.started && mb.enabled && !mb.isDestroyed && mb.go.activeInHierarchy) Call(mb, "Update");

            foreach (Invocation inv in invocations.ToArray())
            {
                if (inv.done) continue;
                if (inv.target.isDestroyed) { inv.done = true; continue; }
                if (now < inv.due - Epsilon) continue;
                if (inv.repeat > 0) inv.due += inv.repeat; else inv.done = true;
                Run(() => inv.method.Invoke(inv.target, null));
            }
            invocations.RemoveAll(i => i.done);

            foreach (Routine r in routines.ToArray())
            {
                if (r.stopped) continue;
                if (r.owner.isDestroyed || !r.owner.go.activeInHierarchy) { r.stopped = true; continue; }
                if (frame < r.frame || now < r.time - Epsilon) continue;
                if (!Advance(r)) r.stopped = true;
            }
            routines.RemoveAll(r => r.stopped);

            Action[] due = later.ToArray();
            later.Clear();
            foreach (Action a in due) Run(a);

            while (pendingDestroy.Count > 0)
            {
                Object o = pendingDestroy[0];
                pendingDestroy.RemoveAt(0);
                DestroyNow(o);
            }

            if (pendingScene != null)
            {
                string name = pendingScene;
                pendingScene = null;
                Build(name);
            }
            PlayerPrefs.Flush();
        }

        // Start, before the object's first Update; a loaded scene runs it before anything else acts.
        static void StartAll()
        {
            bool startedAny = true;
            while (startedAny)
            {
                startedAny = false;
                foreach (MonoBehaviour mb in Behaviours())
                {
                    if (mb.started || !mb.enabled || !mb.awoken || mb.isDestroyed || !mb.go.activeInHierarchy) continue;
                    mb.started = true;
                    startedAny = true;
                    Call(mb, "Start");
                }
            }
        }

        static List<MonoBehaviour> Behaviours()
        {
            List<MonoBehaviour> list = new List<MonoBehaviour>();
            foreach (GameObject go in objects.ToArray())
                foreach (Component c in go.components)
                    if (c is MonoBehaviour mb) list.Add(mb);
            return list;
        }

        internal static void SendApplicationPause(bool paused)
        {
            foreach (MonoBehaviour mb in Behaviours())
                if (mb.enabled && mb.go.activeInHierarchy) Call(mb, "OnApplicationPause", paused);
        }
    }
}
