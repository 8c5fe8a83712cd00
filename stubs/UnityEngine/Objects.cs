// Stand-in for the Unity engine's object model (Object, GameObject, Component, Behaviour,
// MonoBehaviour, Transform). The life cycle itself (messages, frames, coroutines, scenes) is run by
// Host.cs.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;
        internal int id = ++lastId;
        static int lastId;

        internal Object Copy()
        {
            Object copy = (Object)MemberwiseClone();
            copy.destroyed = false;
            copy.id = ++lastId;
            return copy;
        }

        static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }

        /// <summary>A destroyed object compares equal to null and tests false.</summary>
        public static implicit operator bool(Object o) { return !IsNull(o); }
        public static bool operator ==(Object a, Object b)
        {
            if (IsNull(a) || IsNull(b)) return IsNull(a) && IsNull(b);
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public override bool Equals(object o) { return o is Object && this == (Object)o; }
        public override int GetHashCode() { return base.GetHashCode(); }
        public override string ToString() { return name; }

        public static Object Instantiate(Object original)
        {
            return Host.Instantiate((GameObject)original, null, null);
        }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            return Host.Instantiate((GameObject)original, position, rotation);
        }

        /// <summary>Takes effect at the end of the frame.</summary>
        public static void Destroy(Object obj)
        {
            if (obj) Host.pendingDestroys.Add(obj);
        }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? ((Component)target).gameObject;
            go.transform.root.gameObject.kept = true;
        }

        /// <summary>The first live, active object holding a component of this type.</summary>
        public static Object FindObjectOfType(Type type)
        {
            foreach (GameObject go in Host.Objects)
                if (go.active)
                    foreach (Component c in go.components)
                        if (type.IsInstanceOfType(c)) return c;
            return null;
        }
    }

    public sealed class GameObject : Object
    {
        public string tag = "Untagged";
        public Transform transform;
        internal bool activeSelf = true;
        internal bool prefab;
        internal bool kept;
        internal readonly List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform();
            transform.gameObject = this;
            components.Add(transform);
            Host.Register(this);
        }

        /// <summary>Get: whether it and all its parents are active. Set: this object only.</summary>
        public bool active
        {
            get { return activeSelf && (transform.parent == null || transform.parent.gameObject.active); }
            set { activeSelf = value; Host.Refresh(this); }
        }

        public void SetActiveRecursively(bool state)
        {
            foreach (Transform t in transform.Subtree()) t.gameObject.activeSelf = state;
            Host.Refresh(this);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T c = new T();
            c.gameObject = this;
            components.Add(c);
            Host.Refresh(this);
            return c;
        }

        public T GetComponent<T>() where T : Component
        {
            foreach (Component c in components)
                if (c is T && !c.destroyed) return (T)c;
            return null;
        }

        public static GameObject Find(string name)
        {
            foreach (GameObject go in Host.Objects)
                if (go.name == name && go.active) return go;
            return null;
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            foreach (GameObject go in Host.Objects)
                if (go.tag == tag && go.active) return go;
            return null;
        }

        public static GameObject FindWithTag(string tag) { return FindGameObjectWithTag(tag); }
    }

    public class Component : Object
    {
        public GameObject gameObject;

        public Transform transform { get { return gameObject.transform; } }
        public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }

        public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }

        /// <summary>This object's component, else the first one in its active children.</summary>
        public T GetComponentInChildren<T>() where T : Component
        {
            foreach (Transform t in transform.Subtree())
            {
                T c = t.gameObject.active ? t.gameObject.GetComponent<T>() : null;
                if (c != null) return c;
            }
            return null;
        }

        public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
        public Camera camera { get { return GetComponent<Camera>(); } }
        public AudioSource audio { get { return GetComponent<AudioSource>(); } }
        public Renderer renderer { get { return GetComponent<Renderer>(); } }
        public Collider collider { get { return GetComponent<Collider>(); } }

        /// <summary>Called on a copy made by Instantiate; engine components that own mutable
        /// parts give the copy its own.</summary>
        internal virtual void AfterCopy() { }
    }

    public class Behaviour : Component
    {
        bool isEnabled = true;

        public bool enabled
        {
            get { return isEnabled; }
            set { isEnabled = value; if (gameObject != null) Host.Refresh(gameObject); }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started, enableSent;

        public void StartCoroutine(IEnumerator routine) { Host.StartCoroutine(this, routine, null); }

        public void StartCoroutine(string methodName) { StartCoroutine(methodName, null); }

        /// <summary>Runs the named method of this script as a coroutine, with its one argument if
        /// it takes one; StopCoroutine stops it by that name.</summary>
        public void StartCoroutine(string methodName, object value)
        {
            IEnumerator routine = (IEnumerator)Host.Invoke(this, methodName, value, true);
            if (routine != null) Host.StartCoroutine(this, routine, methodName);
        }

        public void StopCoroutine(string methodName) { Host.StopCoroutines(this, methodName); }
    }

    public class Transform : Component
    {
        Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;
        Vector3 euler;

        /// <summary>Children follow their parent's position; the parent's rotation and scale do
        /// not carry over to where the children stand.</summary>
        public Vector3 position
        {
            get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
            set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
        }

        public Vector3 eulerAngles
        {
            get { return euler; }
            set { euler = new Vector3(Wrap(value.x), Wrap(value.y), Wrap(value.z)); }
        }

        public Quaternion rotation
        {
            get { return new Quaternion { euler = euler }; }
            set { eulerAngles = value.euler; }
        }

        static float Wrap(float angle) { return (angle % 360f + 360f) % 360f; }

        /// <summary>Setting the parent keeps the world position.</summary>
        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                Vector3 world = position;
                if (parentTransform != null) parentTransform.children.Remove(this);
                parentTransform = value;
                if (value != null) value.children.Add(this);
                position = world;
                Host.Refresh(gameObject);
            }
        }

        /// <summary>Hangs this transform under another one, keeping its local values, with no
        /// messages: for copies still being made.</summary>
        internal void Attach(Transform newParent)
        {
            parentTransform = newParent;
            newParent.children.Add(this);
        }

        public Transform root { get { return parentTransform == null ? this : parentTransform.root; } }

        /// <summary>The direct child of that name.</summary>
        public Transform Find(string name)
        {
            foreach (Transform t in children)
                if (t.gameObject.name == name) return t;
            return null;
        }

        public void Translate(Vector3 translation) { position += translation; }

        public void Rotate(Vector3 eulers) { eulerAngles = euler + eulers; }

        /// <summary>This transform and all below it, parents first.</summary>
        internal IEnumerable<Transform> Subtree()
        {
            yield return this;
            foreach (Transform child in children.ToArray())
                foreach (Transform t in child.Subtree())
                    yield return t;
        }
    }
}
