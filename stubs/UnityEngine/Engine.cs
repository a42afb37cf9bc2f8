// Stand-in for Unity's engine services and plain components: Time, Input, Resources,
// Application, Debug, Camera (a linear world/viewport mapping), and the state-only Renderer,
// Material, Shader, Animation, Animator, ParticleSystem, Rigidbody, Collider; plus the attributes
// the scripts carry. No rendering, physics or sound.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
        public static float realtimeSinceStartup { get; internal set; }
        public static int frameCount { get; internal set; }
        public static float timeScale = 1f;

        internal static void Reset() { deltaTime = time = realtimeSinceStartup = 0f; frameCount = 0; timeScale = 1f; }
    }

    public enum TouchPhase { Began }

    public enum KeyCode { Escape = 27 }

    public struct Touch
    {
        public TouchPhase phase { get; internal set; }
    }

    public static class Input
    {
        internal static readonly List<Touch> touches = new List<Touch>();
        internal static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();

        public static int touchCount { get { return touches.Count; } }
        public static Touch GetTouch(int index) { return touches[index]; }
        public static bool GetKeyDown(KeyCode key) { return keys.Contains(key); }
    }

    public static class Resources
    {
        internal static readonly Dictionary<string, Object> registry = new Dictionary<string, Object>();

        /// <summary>The asset registered under the path, or null as for a missing asset.</summary>
        public static Object Load(string path) { return registry.TryGetValue(path, out Object o) ? o : null; }
    }

    public static class Application
    {
        public static string loadedLevelName { get; internal set; } = string.Empty;
        /// <summary>Where saves go; a field here, so that a test can give itself its own folder.</summary>
        public static string persistentDataPath = Path.Combine(Path.GetTempPath(), "Program-persistent");

        /// <summary>Unloads the scene's objects (not those kept on load) and names the new level.</summary>
        public static void LoadLevel(string levelName)
        {
            StandIn.UnloadScene();
            loadedLevelName = levelName;
        }
    }

    public static class Debug
    {
        /// <summary>A release build: the scripts' debug logging stays off.</summary>
        public static bool isDebugBuild { get { return false; } }
        public static void Log(object message) { Console.WriteLine(message); }
        public static void LogWarning(object message) { Console.WriteLine("Warning: " + message); }
        public static void LogError(object message) { Console.Error.WriteLine("Error: " + message); }
    }

    /// <summary>An orthographic view: a world point maps linearly into the viewport around the camera's position.</summary>
    public class Camera : Behaviour
    {
        public float orthographicSize = 5f;
        public float aspect = 16f / 9f;

        public static Camera main
        {
            get
            {
                foreach (Camera c in Object.FindObjectsOfType(typeof(Camera)))
                    if (c.enabled && c.gameObject.tag == "MainCamera") return c;
                return null;
            }
        }

        public Vector3 WorldToViewportPoint(Vector3 p)
        {
            Vector3 c = transform.position;
            return new Vector3((p.x - c.x) / (2 * orthographicSize * aspect) + 0.5f, (p.y - c.y) / (2 * orthographicSize) + 0.5f, p.z - c.z);
        }

        public Vector3 ViewportToWorldPoint(Vector3 v)
        {
            Vector3 c = transform.position;
            return new Vector3((v.x - 0.5f) * 2 * orthographicSize * aspect + c.x, (v.y - 0.5f) * 2 * orthographicSize + c.y, v.z + c.z);
        }
    }

    public class Shader : Object
    {
        public static Shader Find(string shaderName) { return new Shader { name = shaderName }; }
    }

    public class Material : Object
    {
        public Shader shader = Shader.Find("Diffuse");
        public Color color = Color.white;
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public Material material = new Material();
    }

    public class AnimationClip : Object
    {
        public float length = 1f;
    }

    public class Animation : Behaviour
    {
        public AnimationClip clip;
        public bool Play() { return clip != null; }
    }

    public class RuntimeAnimatorController : Object { }

    public class Animator : Behaviour
    {
        public RuntimeAnimatorController runtimeAnimatorController;
        public string currentState;
        public void Play(string stateName) { currentState = stateName; }
    }

    public class ParticleSystem : Component
    {
        public bool loop = true;
        public bool isPlaying { get; private set; }
        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public void AddForce(Vector3 force) { velocity += force; }
    }

    public class Collider : Component { }

    public class CharacterController : Collider { }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        public Type m_Type0;
        public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspector : Attribute { }

    [AttributeUsage(AttributeTargets.Method)]
    public sealed class ContextMenu : Attribute
    {
        public ContextMenu(string itemName) { }
    }
}
