using System;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Helpers the scene builders share: blank objects, prefabs, and a filler that gives every unset
/// public reference field a blank object of its type, as a scene would. Art is a blank placeholder.
/// </summary>
static class Build
{
    static readonly MethodInfo addComponent = typeof(GameObject).GetMethod("AddComponent");

    public static GameObject Obj(string name, Transform parent = null, float x = 0, float z = 0, bool active = true)
    {
        GameObject go = new GameObject();
        go.name = name;
        if (parent != null) go.transform.parent = parent;
        go.transform.localPosition = new Vector3(x, 0, z);
        go.SetActive(active);
        return go;
    }

    public static GameObject Obj(string name, GameObject parent, float x = 0, float z = 0, bool active = true)
    {
        return Obj(name, parent.transform, x, z, active);
    }

    public static T Add<T>(string name, Transform parent = null, bool active = true) where T : Component
    {
        return Obj(name, parent, 0, 0, active).AddComponent<T>();
    }

    public static Component Add(GameObject go, Type type)
    {
        return (Component)addComponent.MakeGenericMethod(type).Invoke(go, null);
    }

    /// <summary>Gives go n children named by index, each carrying the given component types.</summary>
    public static GameObject Children(GameObject go, int n, params Type[] components)
    {
        return Children(go, n, true, components);
    }

    public static GameObject Children(GameObject go, int n, bool active, params Type[] components)
    {
        for (int i = 0; i < n; i++)
        {
            GameObject child = Obj(i.ToString(), go, active: active);
            foreach (Type t in components) Add(child, t);
        }
        return go;
    }

    public static T Prefab<T>(T o) where T : UnityEngine.Object
    {
        Engine.MakePrefab(o is GameObject g ? g : ((Component)(UnityEngine.Object)o).gameObject);
        return o;
    }

    public static T Asset<T>(string name) where T : UnityEngine.Object, new()
    {
        T asset = new T();
        asset.name = name;
        return asset;
    }

    public static T[] Many<T>(int n, Func<int, T> make)
    {
        T[] all = new T[n];
        for (int i = 0; i < n; i++) all[i] = make(i);
        return all;
    }

    /// <summary>
    /// The character rig the code walks: root(Animator) → body → {head → hat, armL → hand,
    /// legs → feet, armR → hand}, every part with a renderer.
    /// </summary>
    public static Transform Rig(string name, Transform parent = null)
    {
        GameObject root = Obj(name, parent);
        root.AddComponent<Animator>();
        GameObject body = Part("body", root);
        Part("hat", Part("head", body));
        foreach (string limb in new[] { "armL", "legs", "armR" }) Part("hand", Part(limb, body));
        return parent == null ? Prefab(root.transform) : root.transform;
    }

    static GameObject Part(string name, GameObject parent)
    {
        GameObject part = Obj(name, parent);
        part.AddComponent<MeshRenderer>().material = Asset<Material>(name);
        return part;
    }

    /// <summary>
    /// Fills every unset public reference field of c, and every empty slot of its reference
    /// arrays, with a blank object of its type; fields named in keepNull stay unset, as the code
    /// tests them for null. Blank game objects go under parent.
    /// </summary>
    public static void Fill(Component c, Transform parent, params string[] keepNull)
    {
        foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
        {
            if (Array.IndexOf(keepNull, f.Name) >= 0) continue;
            Type t = f.FieldType;
            if (t.IsArray && typeof(UnityEngine.Object).IsAssignableFrom(t.GetElementType()))
            {
                Array array = (Array)f.GetValue(c);
                for (int i = 0; i < array.Length; i++)
                    if (array.GetValue(i) == null) array.SetValue(Blank(t.GetElementType(), f.Name + i, parent), i);
            }
            else if (typeof(UnityEngine.Object).IsAssignableFrom(t) && (UnityEngine.Object)f.GetValue(c) == null)
            {
                object blank = Blank(t, f.Name, parent);
                if (blank != null) f.SetValue(c, blank);
            }
        }
    }

    static object Blank(Type t, string name, Transform parent)
    {
        if (t == typeof(GameObject)) return Obj(name, parent);
        if (t == typeof(Transform)) return Obj(name, parent).transform;
        if (t == typeof(RectTransform))
        {
            RectTransform rect = Obj(name, parent).AddComponent<RectTransform>();
            rect.sizeDelta = new Vector2(222, 18);
            return rect;
        }
        if (t.IsAbstract || t.Assembly != typeof(GameObject).Assembly) return null;
        if (typeof(Component).IsAssignableFrom(t)) return Add(Obj(name, parent), t);
        UnityEngine.Object asset = (UnityEngine.Object)Activator.CreateInstance(t);
        asset.name = name;
        return asset;
    }

}
