// Stand-in for the Unity engine (UnityEngine, .UI, .Events, .EventSystems, .Analytics): only the
// members the game's scripts call, plus Engine, the frame loop that Unity itself would run.
// What Unity would show or send outside (logs, URLs, scores, analytics) is written to the console.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        public string name { get; set; }

        // As in Unity, a destroyed object compares equal to null.
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = ReferenceEquals(a, null) || a.destroyed, bNull = ReferenceEquals(b, null) || b.destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
    }

    public class GameObject : Object
    {
        internal static List<GameObject> all = new List<GameObject>();
        internal List<Component> components = new List<Component>();
        public bool activeSelf { get; private set; } = true;
        public Transform transform { get; private set; }

        public GameObject(string name = "GameObject")
        {
            this.name = name;
            all.Add(this);
            // Every GameObject gets a RectTransform here, unlike Unity, where a plain GameObject
            // gets a Transform.
            transform = AddComponent<RectTransform>();
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            components.Add(component);
            // Awake is sent at once, even on an inactive GameObject, unlike Unity, which waits
            // until the object is first activated.
            component.Send("Awake");
            if (activeSelf && component is Behaviour) component.Send("OnEnable");
            return component;
        }

        public void SetActive(bool value)
        {
            if (activeSelf == value) return;
            activeSelf = value;
            foreach (Component c in components.ToArray())
                if (c is Behaviour b && b.enabled) c.Send(value ? "OnEnable" : "OnDisable");
        }
    }

    public class Component : Object
    {
        internal bool started;
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }

        internal object Send(string method)
        {
            MethodInfo m = GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes);
            // Exceptions from a sent message propagate and stop the frame, unlike Unity, which
            // logs them and keeps calling the other scripts.
            return m == null ? null : m.Invoke(this, BindingFlags.DoNotWrapExceptions, null, null, null);
        }
    }

    public class Behaviour : Component
    {
        bool on = true;
        public bool enabled
        {
            get { return on; }
            set
            {
                if (on == value) return;
                on = value;
                if (gameObject.activeSelf) Send(value ? "OnEnable" : "OnDisable");
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        public void Invoke(string methodName, float time)
        {
            Engine.invokes.Add(new Engine.Later { owner = this, method = methodName, time = Time.time + time });
        }

        public void StartCoroutine(IEnumerator routine)
        {
            Engine.Later r = new Engine.Later { owner = this, routine = routine };
            Engine.routines.Add(r);
            Engine.Step(r);
        }
    }

    public class Transform : Component
    {
        public Vector3 localScale = Vector3.one;
    }

    public class RectTransform : Transform
    {
        public Vector2 anchoredPosition;
    }

    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public static Vector2 zero { get { return new Vector2(0, 0); } }
        public static Vector2 Lerp(Vector2 a, Vector2 b, float t)
        {
            t = Math.Clamp(t, 0f, 1f);
            return new Vector2(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t);
        }
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
        public static Vector3 one { get { return new Vector3(1, 1, 1); } }
        public static Vector3 operator *(Vector3 v, float f) { return new Vector3(v.x * f, v.y * f, v.z * f); }
        public static Vector3 Lerp(Vector3 a, Vector3 b, float t)
        {
            t = Math.Clamp(t, 0f, 1f);
            return new Vector3(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t);
        }
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public static Color Lerp(Color x, Color y, float t)
        {
            t = Math.Clamp(t, 0f, 1f);
            return new Color(x.r + (y.r - x.r) * t, x.g + (y.g - x.g) * t, x.b + (y.b - x.b) * t, x.a + (y.a - x.a) * t);
        }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
    }

    public static class PlayerPrefs
    {
        static Dictionary<string, int> ints = new Dictionary<string, int>();
        public static int GetInt(string key) { return ints.TryGetValue(key, out int v) ? v : 0; }
        /// <summary>
        /// Values stay in memory for this process only, unlike Unity, which saves PlayerPrefs
        /// between runs.
        /// </summary>
        public static void SetInt(string key, int value) { ints[key] = value; }
    }

    public static class Application
    {
        public static string loadedLevelName { get; private set; } = "";

        public static void OpenURL(string url) { Console.WriteLine("OpenURL " + url); }

        // Makes name the loaded scene and destroys the objects of the old one.
        public static void LoadLevel(string name)
        {
            // No objects of the named scene are created and no OnDestroy is sent, unlike Unity,
            // which loads the scene's content and calls OnDestroy on the old objects.
            foreach (GameObject go in GameObject.all)
            {
                go.SetActive(false);
                go.destroyed = true;
                foreach (Component c in go.components) c.destroyed = true;
            }
            GameObject.all.Clear();
            loadedLevelName = name;
        }
    }

    public static class Random
    {
        static System.Random random = new System.Random();
        public static int Range(int min, int max) { return random.Next(min, max); }
    }

    public class Texture : Object { }
    public class Texture2D : Texture { }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }

    public class WaitForSeconds
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    // Done at once: a file:// address is read from disk; no other address can be reached here.
    public class WWW
    {
        public string text, error;
        public Texture2D texture;

        public WWW(string url)
        {
            string path = url.StartsWith("file://") ? url.Substring(7) : null;
            if (path == null || !File.Exists(path))
            {
                error = "Cannot reach " + url;
                return;
            }
            text = File.ReadAllText(path);
            // The texture only takes the file's name and holds no pixels, whatever the file holds,
            // unlike Unity, which decodes the downloaded image.
            texture = new Texture2D { name = Path.GetFileName(path) };
        }
    }

    public static class JsonUtility
    {
        public static T FromJson<T>(string json)
        {
            return JsonSerializer.Deserialize<T>(json, new JsonSerializerOptions { IncludeFields = true });
        }
    }

    public static class Social
    {
        public static void ReportScore(long score, string board, Action<bool> callback)
        {
            Console.WriteLine("ReportScore " + score + " to " + board);
            callback(true);
        }
    }

    // The engine's part: runs frames and sets serialized fields as a scene does.
    public static class Engine
    {
        internal class Later
        {
            public MonoBehaviour owner;
            public string method;
            public IEnumerator routine;
            public float time;
            public int frame;
        }

        internal static List<Later> invokes = new List<Later>(), routines = new List<Later>();
        static int frameCount;

        public static void SetField(Object target, string field, object value)
        {
            target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, value);
        }

        // Runs count frames of the given length each: Start before a component's first Update,
        // Update, the Invokes that are due, then the coroutines that may resume.
        public static void Frame(float seconds, int count = 1)
        {
            for (int n = 0; n < count; n++)
            {
                frameCount++;
                Time.deltaTime = seconds;
                Time.time += seconds;
                foreach (GameObject go in GameObject.all.ToArray())
                    foreach (Component c in go.components.ToArray())
                        if (c is MonoBehaviour b && !b.destroyed && b.enabled && go.activeSelf)
                        {
                            if (!b.started)
                            {
                                b.started = true;
                                if (b.Send("Start") is IEnumerator start) b.StartCoroutine(start);
                            }
                            if (b.enabled) b.Send("Update");
                        }
                foreach (Later later in invokes.ToArray())
                    if (later.owner.destroyed || Due(later))
                    {
                        invokes.Remove(later);
                        if (!later.owner.destroyed) later.owner.Send(later.method);
                    }
                foreach (Later r in routines.ToArray())
                    if (r.owner.destroyed) routines.Remove(r);
                    else if (frameCount >= r.frame && Due(r)) Step(r);
            }
        }

        static bool Due(Later later) { return Time.time + 1e-4f >= later.time; }

        internal static void Step(Later r)
        {
            if (!r.routine.MoveNext())
            {
                routines.Remove(r);
                return;
            }
            r.frame = frameCount + 1;
            r.time = r.routine.Current is WaitForSeconds wait ? Time.time + wait.seconds : 0;
        }
    }
}

namespace UnityEngine.UI
{
    public class MaskableGraphic : MonoBehaviour
    {
        public Color color = new Color(1, 1, 1, 1);
    }

    public class Image : MaskableGraphic
    {
        public float fillAmount = 1;
    }

    public class RawImage : MaskableGraphic
    {
        public Texture texture;
    }

    public class Text : MaskableGraphic
    {
        public string text = "";
    }
}

namespace UnityEngine.Events { }
namespace UnityEngine.EventSystems { }

namespace UnityEngine.Analytics
{
    public static class Analytics
    {
        public static void CustomEvent(string eventName) { Console.WriteLine("Analytics " + eventName); }
    }
}
