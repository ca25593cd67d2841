// Stand-in for the Unity engine (namespace UnityEngine), which is not on these machines: only the
// members that the game's scripts call, kept plain. UnityLoop plays the part of Unity's player loop:
// Awake and Start on each new script, Update once a frame, and Invoke/InvokeRepeating on its clock.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;
    }

    public class GameObject : Object
    {
        readonly List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            UnityLoop.objects.Add(this);
        }

        public Transform transform { get; private set; }
        public bool activeSelf { get; private set; } = true;

        /// <summary>
        /// Finds by name among all objects, inactive ones too, unlike Unity, whose Find returns
        /// active objects only.
        /// </summary>
        public static GameObject Find(string name) => UnityLoop.objects.Find(o => o.name == name);

        public void SetActive(bool value) => activeSelf = value;

        public T GetComponent<T>() where T : Component => (T)components.Find(c => c is T);

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            components.Add(component);
            if (component is MonoBehaviour script)
                UnityLoop.fresh.Add(script);
            return component;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Vector3 eulerAngles;
        /// <summary>
        /// Angles are added without wrapping, so z can go negative, as in -36; Unity reports
        /// eulerAngles within 0 to 360.
        /// </summary>
        public void Rotate(Vector3 angles) => eulerAngles = eulerAngles + angles;
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        public static void print(object message) => Debug.Log(message);
        public void Invoke(string methodName, float time) => UnityLoop.invokes.Add((this, methodName, UnityLoop.time + time, -1f));
        public void InvokeRepeating(string methodName, float time, float repeatRate) =>
            UnityLoop.invokes.Add((this, methodName, UnityLoop.time + time, repeatRate));

        internal void Call(string methodName) =>
            GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                ?.Invoke(this, BindingFlags.DoNotWrapExceptions, null, null, null);
    }

    public class GUITexture : Behaviour
    {
        public Rect pixelInset;

        // the rectangle on screen: the transform's viewport position in pixels, moved by the pixel inset
        public Rect GetScreenRect() => new Rect(transform.position.x * Screen.width + pixelInset.x,
            transform.position.y * Screen.height + pixelInset.y, pixelInset.width, pixelInset.height);
    }

    public class GUIText : Behaviour
    {
        public string text;
        public int fontSize;
        public Vector2 pixelOffset;
    }

    public class TextMesh : Component
    {
        public string text;
    }

    public class AudioSource : Behaviour
    {
        public bool isPlaying { get; private set; }
        public void Play() => isPlaying = true;
    }

    public struct Rect
    {
        public float x, y, width, height;
        public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
        public Vector2 center => new Vector2(x + width / 2, y + height / 2);
        public bool Contains(Vector2 point) => point.x >= x && point.x < x + width && point.y >= y && point.y < y + height;
    }

    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 back => new Vector3(0, 0, -1);
        public static Vector3 operator *(Vector3 v, float d) => new Vector3(v.x * d, v.y * d, v.z * d);
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed at 1280 x 720 and writable here; in Unity these are read-only and give the real
        /// screen size.
        /// </summary>
        public static int width = 1280, height = 720;
    }

    public static class Input
    {
        public static Vector3 mousePosition;
        public static bool buttonDown;
        public static bool GetMouseButtonDown(int button) => button == 0 && buttonDown;
    }

    public static class Application
    {
        // the level last asked for; the host builds that scene
        public static string loadedLevelName;
        /// <summary>
        /// Only records the name; Unity would load that scene.
        /// </summary>
        public static void LoadLevel(string name) => loadedLevelName = name;
    }

    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> prefs = new Dictionary<string, object>();
        public static string GetString(string key) => prefs.TryGetValue(key, out object v) && v is string s ? s : "";
        public static int GetInt(string key) => prefs.TryGetValue(key, out object v) && v is int i ? i : 0;
        public static void SetString(string key, string value) => prefs[key] = value;
        public static void SetInt(string key, int value) => prefs[key] = value;
        /// <summary>
        /// Does nothing, and prefs live only in memory, whereas Unity writes them to disk.
        /// </summary>
        public static void Save() { }
        public static void DeleteAll() => prefs.Clear();
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class UnityLoop
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> fresh = new List<MonoBehaviour>();
        internal static readonly List<(MonoBehaviour script, string method, float due, float repeat)> invokes =
            new List<(MonoBehaviour, string, float, float)>();
        static readonly List<MonoBehaviour> scripts = new List<MonoBehaviour>();
        public const float deltaTime = 0.25f;
        public static float time { get; private set; }

        // a new scene: no objects, no scripts, nothing scheduled, the clock at zero
        public static void Clear()
        {
            objects.Clear(); fresh.Clear(); invokes.Clear(); scripts.Clear();
            time = 0;
        }

        public static void Frame()
        {
            MonoBehaviour[] starting = fresh.ToArray();
            fresh.Clear();
            // Awake waits for the next frame here; Unity calls it during AddComponent on an active
            // object.
            foreach (MonoBehaviour script in starting) script.Call("Awake");
            foreach (MonoBehaviour script in starting) script.Call("Start");
            scripts.AddRange(starting);
            // Update runs for every started script, even disabled ones or ones on inactive
            // objects, which Unity would skip.
            foreach (MonoBehaviour script in scripts.ToArray()) script.Call("Update");
            Input.buttonDown = false;
            time += deltaTime;
            for (int i = invokes.FindIndex(c => c.due <= time); i >= 0; i = invokes.FindIndex(c => c.due <= time))
            {
                var call = invokes[i];
                invokes.RemoveAt(i);
                if (call.repeat >= 0) invokes.Add((call.script, call.method, call.due + call.repeat, call.repeat));
                call.script.Call(call.method);
            }
        }

        public static void Run(float seconds)
        {
            for (float end = time + seconds; time < end;) Frame();
        }

        public static void Click(Vector2 position)
        {
            Input.mousePosition = position;
            Input.buttonDown = true;
            Frame();
        }
    }
}
