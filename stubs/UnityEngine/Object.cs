// Stand-in for the Unity engine: the object model. GameObjects carry components and active flags,
// a destroyed object compares equal to null, and Instantiate deep-copies a hierarchy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Unity's object model as the game sees it: a destroyed object compares equal to null, and a
    /// GameObject's first component is always its Transform. Setting active, enabled or a parent
    /// hands the object to Runtime.Refresh, which sends Awake, OnEnable and OnDisable. Instantiate
    /// copies a whole hierarchy through Runtime.Clone.
    /// </summary>
    public class Object
    {
        static int lastId;
        internal readonly int id = ++lastId;
        internal bool isDestroyed;
        string objectName = "";

        public string name { get { return GetName(); } set { SetName(value); } }
        internal virtual string GetName() { return objectName; }
        internal virtual void SetName(string value) { objectName = value; }

        static bool IsNull(Object o) { return (object)o == null || o.isDestroyed; }

        public static bool operator ==(Object x, Object y)
        {
            if (IsNull(x) || IsNull(y)) return IsNull(x) && IsNull(y);
            return ReferenceEquals(x, y);
        }
        public static bool operator !=(Object x, Object y) { return !(x == y); }
        public override bool Equals(object other) { return (other == null || other is Object) && this == (Object)other; }
        public override int GetHashCode() { return id; }
        public override string ToString() { return name + " (" + GetType().Name + ")"; }

        public static void Destroy(Object obj) { Runtime.Destroy(obj); }

        public static T Instantiate<T>(T original) where T : Object
        {
            Transform t = Runtime.TransformOf(original);
            return Runtime.Clone(original, t.position, t.rotation, null);
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            return Runtime.Clone(original, position, rotation, null);
        }

        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            Transform t = Runtime.TransformOf(original);
            return Runtime.Clone(original, t.localPosition, t.localRotation, parent);
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool active = true;
        internal bool isPrefab;
        internal bool dying;
        string goName = "New Game Object";
        string goTag = "Untagged";

        public GameObject()
        {
            AttachTransform(new Transform());
            Runtime.Register(this);
        }

        internal void AttachTransform(Transform t)
        {
            t.go = this;
            if (components.Count > 0) components[0] = t; else components.Add(t);
        }

        internal override string GetName() { return goName; }
        internal override void SetName(string value) { goName = value; }

        public Transform transform { get { return (Transform)components[0]; } }
        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return active; } }
        public int layer { get; set; }
        /// <summary>
        /// Any string is taken as a tag here; Unity throws a UnityException for a tag that is not
        /// defined in the project.
        /// </summary>
        public string tag { get { return goTag; } set { goTag = value; } }

        /// <summary>
        /// Internal here; Unity's activeInHierarchy is public.
        /// </summary>
        internal bool activeInHierarchy
        {
            get { return active && !isDestroyed && (transform.parent == null || transform.parent.go.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            if (active == value) return;
            active = value;
            Runtime.Refresh(this);
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components)
                if (c is T found && !c.isDestroyed) return found;
            return default(T);
        }

        public T AddComponent<T>() where T : Component
        {
            T c = (T)Activator.CreateInstance(typeof(T));
            if (c is Transform t)
            {
                // A RectTransform takes the place of the Transform, as in Unity.
                Transform old = transform;
                t.CopyPose(old);
                AttachTransform(t);
                return c;
            }
            Runtime.InitSerialized(c);
            c.go = this;
            components.Add(c);
            Runtime.Refresh(this);
            return c;
        }
    }

    public class Component : Object
    {
        internal GameObject go;
        // Lifecycle state kept by the runtime.
        internal bool awoken, started, onEnableCalled;

        internal override string GetName() { return go.name; }
        internal override void SetName(string value) { go.name = value; }

        public GameObject gameObject { get { return go; } }
        public Transform transform { get { return go.transform; } }
        public string tag { get { return go.tag; } }

        public T GetComponent<T>() { return go.GetComponent<T>(); }
    }

    public class Behaviour : Component
    {
        bool isEnabled = true;

        public bool enabled
        {
            get { return isEnabled; }
            set
            {
                if (isEnabled == value) return;
                isEnabled = value;
                Runtime.Refresh(go);
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine) { return Runtime.StartCoroutine(this, routine, null); }

        public Coroutine StartCoroutine(string methodName)
        {
            // Only a parameterless method is found here, and a name with no such method ends in a
            // NullReferenceException from Invoke on null, where Unity logs that the coroutine
            // couldn't be started.
            MethodInfo m = Runtime.FindMethod(GetType(), methodName, 0);
            return Runtime.StartCoroutine(this, (IEnumerator)m.Invoke(this, null), methodName);
        }

        public void StopCoroutine(string methodName) { Runtime.StopCoroutine(this, methodName); }

        public void Invoke(string methodName, float time) { Runtime.Invoke(this, methodName, time, -1f); }

        public void InvokeRepeating(string methodName, float time, float repeatRate) { Runtime.Invoke(this, methodName, time, repeatRate); }
    }

    public sealed class Coroutine
    {
        internal Coroutine() { }
    }

    public sealed class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class Transform : Component
    {
        Vector3 localPos;
        Quaternion localRot = Quaternion.identity;
        Vector3 localScl = Vector3.one;
        Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();

        internal void CopyPose(Transform other)
        {
            localPos = other.localPos; localRot = other.localRot; localScl = other.localScl;
            parentTransform = other.parentTransform;
            children.AddRange(other.children);
            foreach (Transform child in children) child.parentTransform = this;
            if (parentTransform != null) parentTransform.children[parentTransform.children.IndexOf(other)] = this;
        }

        Vector3 LossyScale
        {
            get
            {
                Vector3 s = parentTransform == null ? Vector3.one : parentTransform.LossyScale;
                return new Vector3(s.x * localScl.x, s.y * localScl.y, s.z * localScl.z);
            }
        }

        public Vector3 position
        {
            get
            {
                if (parentTransform == null) return localPos;
                Vector3 s = parentTransform.LossyScale;
                return parentTransform.position + parentTransform.rotation.Rotate(new Vector3(localPos.x * s.x, localPos.y * s.y, localPos.z * s.z));
            }
            set
            {
                if (parentTransform == null) { localPos = value; return; }
                Vector3 s = parentTransform.LossyScale;
                Vector3 v = parentTransform.rotation.Inverse().Rotate(value - parentTransform.position);
                localPos = new Vector3(Div(v.x, s.x), Div(v.y, s.y), Div(v.z, s.z));
            }
        }

        static float Div(float a, float b) { return b == 0 ? 0 : a / b; }

        public Vector3 localPosition { get { return localPos; } set { localPos = value; } }

        public Quaternion rotation
        {
            get { return parentTransform == null ? localRot : Quaternion.Multiply(parentTransform.rotation, localRot); }
            set { localRot = parentTransform == null ? value : Quaternion.Multiply(parentTransform.rotation.Inverse(), value); }
        }

        /// <summary>
        /// Read-only here; Unity's localRotation has a public setter, kept internal in this stub as
        /// SetLocalRotation.
        /// </summary>
        public Quaternion localRotation { get { return localRot; } }
        internal void SetLocalRotation(Quaternion value) { localRot = value; }

        public Vector3 eulerAngles
        {
            get { return rotation.eulerAngles; }
            set { rotation = Quaternion.Euler(value); }
        }

        public Vector3 localScale { get { return localScl; } set { localScl = value; } }

        public Transform parent
        {
            get { return parentTransform; }
            set { SetParent(value, true); }
        }

        /// <summary>
        /// Internal here; Unity's SetParent(Transform, bool) is public.
        /// </summary>
        internal void SetParent(Transform newParent, bool worldPositionStays)
        {
            Vector3 worldPos = position;
            Quaternion worldRot = rotation;
            Vector3 worldScale = LossyScale;
            if (parentTransform != null) parentTransform.children.Remove(this);
            parentTransform = newParent;
            if (newParent != null) newParent.children.Add(this);
            if (worldPositionStays)
            {
                position = worldPos;
                rotation = worldRot;
                Vector3 s = newParent == null ? Vector3.one : newParent.LossyScale;
                localScl = new Vector3(Div(worldScale.x, s.x), Div(worldScale.y, s.y), Div(worldScale.z, s.z));
            }
            Runtime.Reparented(go);
        }

        public int childCount { get { return children.Count; } }

        public Transform GetChild(int index) { return children[index]; }
    }

    public sealed class RectTransform : Transform
    {
        public Vector2 sizeDelta { get; set; }
    }
}
