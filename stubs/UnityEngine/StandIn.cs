// Stand-in for the Unity engine's player loop: the calls that only this stand-in has. It plays
// frames (Start, Update, delayed Destroy), sends messages by name, clones hierarchies, holds the
// Resources registry and the simulated input, and resets the engine's static state.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class StandIn
    {
        internal static readonly List<GameObject> scene = new List<GameObject>();
        static readonly List<KeyValuePair<Object, float>> delayed = new List<KeyValuePair<Object, float>>();
        static readonly List<Object> pending = new List<Object>();
        static readonly Dictionary<string, Type> types = new Dictionary<string, Type>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static bool inFrame;

        /// <summary>A prefab: an object outside the scene whose components run nothing until it is instantiated.</summary>
        public static GameObject Prefab(string name) { return new GameObject(name, true); }

        /// <summary>What Resources.Load(path) returns from now on.</summary>
        public static void RegisterResource(string path, Object asset) { Resources.registry[path] = asset; }

        /// <summary>A touch seen by Input during the next frame.</summary>
        public static void Touch(TouchPhase phase = TouchPhase.Began) { Input.touches.Add(new Touch { phase = phase }); }

        /// <summary>A key pressed during the next frame (KeyCode.Escape is the phone's back key).</summary>
        public static void PressKey(KeyCode key) { Input.keys.Add(key); }

        /// <summary>The app going to the background (true) or coming back (false): OnApplicationPause to every live behaviour.</summary>
        public static void ApplicationPause(bool paused)
        {
            foreach (MonoBehaviour mb in Behaviours().ToList())
                if (Runs(mb)) Send(mb, "OnApplicationPause", paused);
        }

        /// <summary>Plays one frame of <paramref name="step"/> real seconds.</summary>
        public static void PlayFrame(float step = 1f / 30f)
        {
            Time.frameCount++;
            Time.deltaTime = step * Time.timeScale;
            Time.time += Time.deltaTime;
            Time.realtimeSinceStartup += step;
            inFrame = true;
            try
            {
                var live = Behaviours().ToList();
                foreach (MonoBehaviour mb in live)
                    if (!mb.started && Runs(mb)) { mb.started = true; Send(mb, "Start"); }
                // No LateUpdate or FixedUpdate is ever sent, unlike Unity's frame.
                foreach (MonoBehaviour mb in live)
                    if (mb.started && Runs(mb)) Send(mb, "Update");
                foreach (var d in delayed.ToArray())
                    if (d.Value <= Time.time) { delayed.Remove(d); pending.Add(d.Key); }
            }
            finally
            {
                inFrame = false;
                Input.touches.Clear();
                Input.keys.Clear();
                FlushDestroys();
            }
        }

        /// <summary>Destroys every object and puts time, input and the registry back to their start.</summary>
        public static void Reset()
        {
            foreach (GameObject go in scene.ToArray()) DestroyNow(go);
            scene.Clear(); delayed.Clear(); pending.Clear();
            Resources.registry.Clear();
            Input.touches.Clear(); Input.keys.Clear();
            Time.Reset();
            Application.loadedLevelName = string.Empty;
        }

        static bool Runs(MonoBehaviour mb) { return mb && mb.enabled && mb.gameObject.activeInHierarchy; }

        static IEnumerable<MonoBehaviour> Behaviours()
        {
            foreach (GameObject go in scene.ToArray())
                if (go && go.activeInHierarchy)
                    foreach (Component c in go.components.ToArray())
                        if (c is MonoBehaviour mb) yield return mb;
        }

        internal static Type FindType(string name)
        {
            if (types.TryGetValue(name, out Type t)) return t;
            foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
                if ((t = a.GetType(name)) != null) break;
            if (t == null) throw new ArgumentException("No component class named " + name);
            return types[name] = t;
        }

        /// <summary>Calls the named message on the behaviour, as the engine does: with its argument when one is given and the method takes one, else without.</summary>
        internal static void Send(MonoBehaviour mb, string message, object arg = null)
        {
            Type type = mb.GetType();
            string key = message + (arg == null ? "/0" : "/1");
            if (!methods.TryGetValue((type, key), out MethodInfo m))
            {
                for (Type t = type; t != null && m == null; t = t.BaseType)
                    m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                         .Where(x => x.Name == message && x.GetParameters().Length <= 1)
                         .OrderBy(x => x.GetParameters().Length == (arg == null ? 0 : 1) ? 0 : 1).FirstOrDefault();
                methods[(type, key)] = m;
            }
            if (m == null) return;
            // A message method that returns IEnumerator is only called and its enumerator
            // discarded, unlike Unity, which runs it as a coroutine.
            try { m.Invoke(mb, m.GetParameters().Length == 0 ? null : new[] { arg }); }
            catch (TargetInvocationException e) { System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw(); }
        }

        internal static void Wake(MonoBehaviour mb)
        {
            if (mb.awoken) return;
            mb.awoken = true;
            Send(mb, "Awake");
        }

        internal static void ActiveChanged(GameObject go, bool nowActive)
        {
            foreach (Component c in go.components.ToArray())
                if (c is MonoBehaviour mb && c)
                {
                    if (nowActive) { Wake(mb); if (mb.enabled && go.activeInHierarchy) Send(mb, "OnEnable"); }
                    else if (mb.enabled && mb.awoken) Send(mb, "OnDisable");
                }
            foreach (Transform child in go.transform.children.ToArray())
                if (child.gameObject.activeSelf) ActiveChanged(child.gameObject, nowActive);
        }

        internal static void ScheduleDestroy(Object o, float delay)
        {
            if (!o) return;
            // Outside PlayFrame, a zero-delay Destroy acts at once, unlike Unity, which always
            // waits for the end of the current frame.
            if (delay > 0) delayed.Add(new KeyValuePair<Object, float>(o, Time.time + delay));
            else if (inFrame) pending.Add(o);
            else DestroyNow(o);
        }

        static void FlushDestroys()
        {
            while (pending.Count > 0)
            {
                Object o = pending[0];
                pending.RemoveAt(0);
                DestroyNow(o);
            }
        }

        static void DestroyNow(Object o)
        {
            if (!o) return;
            if (o is GameObject go)
            {
                if (go.activeInHierarchy) ActiveChanged(go, false);
                foreach (Transform child in go.transform.children.ToArray()) DestroyNow(child.gameObject);
                foreach (Component c in go.components.ToArray())
                {
                    if (c is MonoBehaviour mb && mb.awoken) Send(mb, "OnDestroy");
                    c.destroyed = true;
                }
                go.destroyed = true;
                go.transform.parent = null;
                scene.Remove(go);
            }
            else if (o is Component c)
            {
                // A destroyed MonoBehaviour gets OnDisable but no OnDestroy, unlike Unity, which
                // sends both.
                if (c is MonoBehaviour mb && mb.enabled && c.gameObject.activeInHierarchy) Send(mb, "OnDisable");
                c.destroyed = true;
                c.gameObject.components.Remove(c);
            }
            else o.destroyed = true;
        }

        internal static void UnloadScene()
        {
            foreach (GameObject go in scene.ToArray())
                if (go && go.transform.parent == null && !go.keepOnLoad) ScheduleDestroy(go, 0f);
        }

        internal static GameObject Clone(GameObject original) { return Clone(original, new Dictionary<object, object>()); }

        /// <summary>Copies the hierarchy with its components' serialized fields; references into the copied hierarchy point at the copies.</summary>
        internal static GameObject Clone(GameObject original, Dictionary<object, object> map)
        {
            GameObject copy = CopyTree(original, map, null);
            copy.name = original.name + "(Clone)";
            foreach (object o in map.Values.ToArray())
                if (o is Component c && !(c is Transform)) Remap(c, map);
            copy.activeFlag = original.activeFlag;
            if (copy.activeInHierarchy) ActiveChanged(copy, true);
            return copy;
        }

        static GameObject CopyTree(GameObject src, Dictionary<object, object> map, Transform parent)
        {
            var go = new GameObject(src.name) { layer = src.layer, tag = src.tag, activeFlag = false };
            map[src] = go;
            map[src.transform] = go.transform;
            if (parent != null) go.transform.parent = parent;
            go.transform.localPosition = src.transform.localPosition;
            go.transform.localScale = src.transform.localScale;
            go.transform.localRotation = src.transform.localRotation;
            foreach (Component c in src.components)
            {
                if (c is Transform || !c) continue;
                var clone = (Component)Activator.CreateInstance(c.GetType());
                clone.gameObject = go;
                foreach (FieldInfo f in SerializedFields(c.GetType())) f.SetValue(clone, f.GetValue(c));
                // A renderer's material is its own copy, as Unity's renderer.material is.
                if (clone is Renderer r && r.material) r.material = (Material)Object.Instantiate(r.material);
                if (c is Behaviour b) ((Behaviour)clone).enabled = b.enabled;
                go.components.Add(clone);
                map[c] = clone;
            }
            foreach (Transform child in src.transform.children.ToArray())
            {
                GameObject childCopy = CopyTree(child.gameObject, map, go.transform);
                childCopy.activeFlag = child.gameObject.activeFlag;
            }
            return go;
        }

        /// <summary>What Unity copies into a clone: the public fields not marked NonSerialized, of the scripts and components below Component.</summary>
        static IEnumerable<FieldInfo> SerializedFields(Type type)
        {
            // Private fields marked SerializeField are not copied, and lists and serializable
            // objects are shared rather than copied, unlike Unity's Instantiate.
            for (Type t = type; t != typeof(Component) && t != typeof(Behaviour) && t != typeof(MonoBehaviour); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly))
                    if (!f.IsNotSerialized && !f.IsInitOnly) yield return f;
        }

        static void Remap(Component c, Dictionary<object, object> map)
        {
            foreach (FieldInfo f in SerializedFields(c.GetType()))
            {
                object v = f.GetValue(c);
                if (v is Object o && map.TryGetValue(o, out object mapped)) f.SetValue(c, mapped);
                else if (v is System.Array a && a.Rank == 1)
                {
                    var copy = (System.Array)a.Clone();
                    for (int i = 0; i < copy.Length; i++)
                        if (copy.GetValue(i) is Object e && map.TryGetValue(e, out object me)) copy.SetValue(me, i);
                    f.SetValue(c, copy);
                }
            }
        }
    }
}
