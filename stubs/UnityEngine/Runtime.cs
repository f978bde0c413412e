// Stand-in for Unity's runtime services (Unity is not on this machine): scenes, resources, saved
// values, screen, input, camera, sound, animation and the small engine types the scripts name.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Application
    {
        /// <summary>The scene switches at the end of the frame.</summary>
        public static void LoadLevel(string name) { Engine.pending = name; }

        public static AsyncOperation LoadLevelAsync(string name)
        {
            var op = new AsyncOperation { scene = name };
            Engine.loads.Add(op);
            return op;
        }
    }

    /// <summary>A scene load whose progress rises by a tenth a frame; when done, the scene switches.</summary>
    public class AsyncOperation
    {
        internal string scene;
        int frames;
        public bool isDone { get; private set; }
        public float progress => frames / 10f;

        internal void Step()
        {
            if (isDone) return;
            frames++;
            if (frames < 10) return;
            isDone = true;
            Engine.pending = scene;
        }
    }

    /// <summary>What the host registered, by path.</summary>
    public static class Resources
    {
        static readonly Dictionary<string, object> assets = new Dictionary<string, object>();
        public static void Add(string path, object asset) { assets[path] = asset; }
        public static T Load<T>(string path) where T : class => assets.TryGetValue(path, out var a) ? a as T : null;
    }

    /// <summary>Kept in memory for the run.</summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();
        public static int GetInt(string key, int defaultValue = 0) => values.TryGetValue(key, out var v) && v is int i ? i : defaultValue;
        public static float GetFloat(string key, float defaultValue = 0) => values.TryGetValue(key, out var v) && v is float f ? f : defaultValue;
        public static void SetInt(string key, int value) { values[key] = value; }
        public static void SetFloat(string key, float value) { values[key] = value; }
        public static void DeleteAll() { values.Clear(); }
    }

    public static class Screen
    {
        public static int width = 720;
        public static int height = 1280;
        public static int sleepTimeout;
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
    }

    public static class Debug
    {
        public static void Log(object message) { System.Console.WriteLine(message); }
    }

    public enum KeyCode { Escape = 27 }
    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public Vector2 position;
        public TouchPhase phase;
    }

    /// <summary>A touch phone: the host sets the touches and held keys; it has no mouse.</summary>
    public static class Input
    {
        public static readonly List<Touch> touches = new List<Touch>();
        public static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
        public static int touchCount => touches.Count;
        public static Touch GetTouch(int index) => touches[index];
        static HashSet<KeyCode> lastFrame = new HashSet<KeyCode>();
        /// <summary>True on the first frame that the key is held.</summary>
        public static bool GetKeyDown(KeyCode key) => keys.Contains(key) && !lastFrame.Contains(key);
        internal static void EndFrame() => lastFrame = new HashSet<KeyCode>(keys);
        public static bool GetMouseButtonDown(int button) => false;
        public static bool GetMouseButtonUp(int button) => false;
        public static Vector3 mousePosition => new Vector3(0, 0);
    }

    /// <summary>Maps the screen to a world two units high, centred on the origin.</summary>
    public class Camera : Behaviour
    {
        public int pixelWidth => Screen.width;
        public int pixelHeight => Screen.height;

        public static Camera main
        {
            get
            {
                foreach (var go in Engine.roots)
                    if (go.activeSelf && go.GetComponentInChildren<Camera>() is Camera c) return c;
                return null;
            }
        }

        public Vector3 ScreenToWorldPoint(Vector3 p) =>
            new Vector3((p.x - Screen.width / 2f) * 2f / Screen.height, (p.y - Screen.height / 2f) * 2f / Screen.height, p.z);

        public Vector3 WorldToScreenPoint(Vector3 p) =>
            new Vector3(p.x * Screen.height / 2f + Screen.width / 2f, p.y * Screen.height / 2f + Screen.height / 2f, p.z);
    }

    /// <summary>No sound here: a source remembers whether it plays. A disabled source does not.</summary>
    public class AudioSource : Behaviour
    {
        public bool isPlaying { get; private set; }
        public void Play() { if (enabled) isPlaying = true; }
        public void Stop() { isPlaying = false; }
    }

    public class RuntimeAnimatorController
    {
        public string name;
    }

    public class Animator : Behaviour
    {
        public RuntimeAnimatorController runtimeAnimatorController;
        Dictionary<string, bool> bools = new Dictionary<string, bool>();
        public void SetBool(string name, bool value) { bools[name] = value; }
        public bool GetBool(string name) => bools.TryGetValue(name, out var v) && v;
    }

    public class ParticleAnimator : Component
    {
        public Color[] colorAnimation = new Color[5];
    }

    public class Collider2D : Behaviour { }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
}
