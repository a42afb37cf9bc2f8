// Stand-in for the Unity engine (UnityEngine.Object, GameObject, Component, Behaviour,
// MonoBehaviour): a plain object model with the engine's lifecycle, no rendering. Written from the
// game's calls; not Unity's code.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public class Object
    {
        string objectName;
        internal bool destroyed;

        public virtual string name { get { return objectName; } set { objectName = value; } }

        public static implicit operator bool(Object o) { return !ReferenceEquals(o, null) && !o.destroyed; }

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = !a, bNull = !b;
            if (aNull || bNull) return aNull && bNull;
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }

        public override bool Equals(object o) { return o is Object other ? this == other : o == null && !this; }

        public override int GetHashCode() { return RuntimeHelpers.GetHashCode(this); }

        /// <summary>
        /// Returns only the name, unlike Unity, whose ToString adds the type in parentheses.
        /// </summary>
        public override string ToString() { return name; }

        public static void Destroy(Object o) { Destroy(o, 0f); }

        public static void Destroy(Object o, float delay) { StandIn.ScheduleDestroy(o, delay); }

        public static void DontDestroyOnLoad(Object o)
        {
            GameObject go = o as GameObject ?? (o as Component)?.gameObject;
            if (go) go.keepOnLoad = true;
        }

        public static Object Instantiate(Object original)
        {
            if (original is GameObject go) return StandIn.Clone(go);
            if (original is Component c)
            {
                var map = new Dictionary<object, object>();
                StandIn.Clone(c.gameObject, map);
                return (Object)map[c];
            }
            if (ReferenceEquals(original, null)) throw new ArgumentException("The Object you want to instantiate is null.");
            return (Object)original.MemberwiseClone();
        }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            Object o = Instantiate(original);
            Transform t = (o as GameObject)?.transform ?? (o as Component)?.transform;
            // The position and rotation are set after the clone's Awake and OnEnable have run,
            // unlike Unity, which places the clone before calling them.
            if (t) { t.position = position; t.rotation = rotation; }
            return o;
        }

        public static Object FindObjectOfType(Type type) { return FindObjectsOfType(type).FirstOrDefault(); }

        /// <summary>Live components (or GameObjects) of the type in active objects; the array's element type is the type asked for.</summary>
        public static Object[] FindObjectsOfType(Type type)
        {
            var found = new List<Object>();
            foreach (GameObject go in StandIn.scene.ToArray())
            {
                if (!go || !go.activeInHierarchy) continue;
                if (type.IsInstanceOfType(go)) found.Add(go);
                foreach (Component c in go.components) if (c && type.IsInstanceOfType(c)) found.Add(c);
            }
            var result = (Object[])System.Array.CreateInstance(type, found.Count);
            for (int i = 0; i < found.Count; i++) result[i] = found[i];
            return result;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject?.transform; } }
        public override string name { get { return gameObject?.name; } set { gameObject.name = value; } }

        public Component GetComponent(Type type) { return gameObject.GetComponent(type); }
        public Component GetComponent(string type) { return gameObject.GetComponent(type); }
        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
        public Component[] GetComponentsInChildren(Type type) { return gameObject.GetComponentsInChildren(type); }
        public T[] GetComponentsInChildren<T>() { return gameObject.GetComponentsInChildren<T>(); }
        public Rigidbody rigidbody { get { return gameObject.rigidbody; } }
        public Collider collider { get { return gameObject.GetComponent<Collider>(); } }
        public void SendMessage(string methodName, object value = null) { gameObject.SendMessage(methodName, value); }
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
                if (this is MonoBehaviour mb && gameObject && gameObject.activeInHierarchy)
                {
                    if (value) { StandIn.Wake(mb); StandIn.Send(mb, "OnEnable"); }
                    else StandIn.Send(mb, "OnDisable");
                }
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool activeFlag = true, isAsset, keepOnLoad;

        public Transform transform { get; private set; }
        public int layer;
        public string tag = "Untagged";

        public GameObject() : this("New Game Object") { }

        public GameObject(string name) : this(name, false) { }

        internal GameObject(string name, bool asset)
        {
            this.name = name;
            isAsset = asset;
            transform = new Transform { gameObject = this };
            components.Add(transform);
            if (!asset) StandIn.scene.Add(this);
        }

        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return activeFlag; } }
        public bool activeInHierarchy
        {
            get { return !destroyed && !isAsset && activeFlag && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }
        public bool active { get { return activeInHierarchy; } set { SetActive(value); } }

        public void SetActive(bool value)
        {
            if (activeFlag == value) return;
            bool was = activeInHierarchy;
            activeFlag = value;
            if (was != activeInHierarchy) StandIn.ActiveChanged(this, !was);
        }

        public Component AddComponent(Type type)
        {
            // Only the first type of each RequireComponent is added, unlike Unity, which also adds
            // the second and third.
            foreach (RequireComponent req in type.GetCustomAttributes(typeof(RequireComponent), true))
                if (GetComponent(req.m_Type0) == null) AddComponent(req.m_Type0);
            var c = (Component)Activator.CreateInstance(type);
            c.gameObject = this;
            components.Add(c);
            if (c is MonoBehaviour mb && activeInHierarchy)
            {
                StandIn.Wake(mb);
                if (mb.enabled) StandIn.Send(mb, "OnEnable");
            }
            return c;
        }

        public Component AddComponent(string className) { return AddComponent(StandIn.FindType(className)); }

        public Component GetComponent(Type type)
        {
            foreach (Component c in components) if (c && type.IsInstanceOfType(c)) return c;
            return null;
        }

        /// <summary>
        /// A class name that no loaded assembly has throws through FindType, unlike Unity's
        /// GetComponent(string), which returns null.
        /// </summary>
        public Component GetComponent(string type) { return GetComponent(StandIn.FindType(type)); }

        public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }

        public Component[] GetComponents(Type type) { return components.Where(c => c && type.IsInstanceOfType(c)).ToArray(); }

        public Component[] GetComponentsInChildren(Type type)
        {
            var list = new List<Component>();
            Collect(this, type, list);
            return list.ToArray();
        }

        public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren(typeof(T)).Cast<T>().ToArray(); }

        /// <summary>The object's components and those of its active children, as Unity's default skips inactive ones.</summary>
        static void Collect(GameObject go, Type type, List<Component> into)
        {
            into.AddRange(go.GetComponents(type));
            foreach (Transform child in go.transform.children.ToArray())
                if (child.gameObject.activeSelf) Collect(child.gameObject, type, into);
        }

        public Renderer renderer { get { return GetComponent<Renderer>(); } }
        public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
        public Animation animation { get { return GetComponent<Animation>(); } }

        /// <summary>
        /// A message that nothing handles is dropped silently, and inactive objects receive
        /// messages too, unlike Unity, which by default logs a missing receiver and sends no
        /// messages to inactive objects.
        /// </summary>
        public void SendMessage(string methodName, object value = null)
        {
            foreach (Component c in components.ToArray())
                if (c is MonoBehaviour mb && c) StandIn.Send(mb, methodName, value);
        }
    }
}
