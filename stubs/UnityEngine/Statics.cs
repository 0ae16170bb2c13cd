// Stand-in for the Unity engine: time, input, 2D physics queries, logging, application and
// device information, PlayerPrefs and the Android Java bridge. Values the engine would read from
// the phone are set by the host; nothing here talks to a device.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    /// <summary>The host's clock: each frame advances it by a fixed step; nothing sleeps.</summary>
    public static class Time
    {
        public static float deltaTime { get; private set; }
        public static float unscaledDeltaTime { get; private set; }
        public static float time { get; private set; }
        public static float unscaledTime { get; private set; }
        public static float timeScale { get; set; } = 1;
        public static int frameCount { get; private set; }

        internal static void Reset() { deltaTime = unscaledDeltaTime = time = unscaledTime = 0; timeScale = 1; frameCount = 0; }
        internal static void Advance(float step)
        {
            frameCount++;
            unscaledDeltaTime = step;
            deltaTime = step * timeScale;
            unscaledTime += step;
            time += deltaTime;
        }
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
    public enum KeyCode { None = 0, Escape = 27 }

    public struct Touch
    {
        public int fingerId;
        public Vector2 position;
        public TouchPhase phase;
    }

    /// <summary>
    /// Set by the host (Host.MouseDown, Host.Touch, ...). Down and Up are true for one frame. As
    /// Unity does by default (simulateMouseWithTouches), finger 0 is also the mouse: its Began is
    /// a button down, its Ended or Canceled a button up, and the mouse position follows it.
    /// </summary>
    public static class Input
    {
        public static Vector3 mousePosition { get; internal set; }
        public static Vector3 acceleration { get; internal set; }
        internal static bool mouseHeld, mouseDown, mouseUp;
        internal static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        static readonly List<Touch> touches = new List<Touch>();

        public static bool GetMouseButtonDown(int button) => button == 0 && (mouseDown || Finger(out Touch t) && t.phase == TouchPhase.Began);
        public static bool GetMouseButtonUp(int button) => button == 0 && (mouseUp || Finger(out Touch t) && t.phase >= TouchPhase.Ended);
        public static bool GetMouseButton(int button) => button == 0 && (mouseHeld || mouseDown || Finger(out Touch t) && t.phase < TouchPhase.Ended);
        public static bool GetKeyDown(KeyCode key) => keysDown.Contains(key);
        public static int touchCount => touches.Count;
        public static Touch GetTouch(int index) => touches[index];

        static bool Finger(out Touch touch)
        {
            int i = touches.FindIndex(x => x.fingerId == 0);
            touch = i >= 0 ? touches[i] : default;
            return i >= 0;
        }

        internal static void SetTouch(int fingerId, TouchPhase phase, Vector2 position)
        {
            var t = new Touch { fingerId = fingerId, phase = phase, position = position };
            if (fingerId == 0) mousePosition = position;
            int i = touches.FindIndex(x => x.fingerId == fingerId);
            if (i >= 0) touches[i] = t; else touches.Add(t);
        }

        internal static void EndFrame()
        {
            mouseDown = mouseUp = false;
            keysDown.Clear();
            touches.RemoveAll(t => t.phase == TouchPhase.Ended || t.phase == TouchPhase.Canceled);
            for (int i = 0; i < touches.Count; i++)
            {
                Touch t = touches[i];
                t.phase = TouchPhase.Stationary;
                touches[i] = t;
            }
        }

        internal static void Reset()
        {
            mousePosition = Vector3.zero; acceleration = new Vector3(0, 0, -1);
            mouseHeld = mouseDown = mouseUp = false;
            keysDown.Clear(); touches.Clear();
        }
    }

    public static class Physics2D
    {
        /// <summary>The enabled collider of an active object that contains the point, lowest z first.</summary>
        public static Collider2D OverlapPoint(Vector2 point)
        {
            List<Collider2D> hits = Host.Hits(point);
            return hits.Count > 0 ? hits[0] : null;
        }
        public static Collider2D[] OverlapPointAll(Vector2 point) => Host.Hits(point).ToArray();
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            string line = message == null ? "Null" : message.ToString();
            Host.Log.Add(line);
            if (Host.Echo) Console.WriteLine(line);
        }
    }

    public enum RuntimePlatform { WindowsPlayer = 2, LinuxPlayer = 13, Android = 11 }
    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

    /// <summary>The setters are the host's part: the start and the tests say what device this is.</summary>
    public static class Application
    {
        public static RuntimePlatform platform { get; set; }
        public static string version { get; set; }
        public static string persistentDataPath { get; set; }
        public static NetworkReachability internetReachability { get; set; }

        internal static void Reset()
        {
            platform = RuntimePlatform.LinuxPlayer;
            version = "1.0";
            internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        }

        public static void OpenURL(string url) => Debug.Log("OpenURL: " + url);
        public static void Quit() { Host.QuitRequested = true; Debug.Log("Application.Quit"); }
    }

    public static class SystemInfo
    {
        public static string deviceUniqueIdentifier { get; set; } = "0123456789abcdef";
    }

    public static class Screen
    {
        public static int width { get; set; } = 1080;
        public static int height { get; set; } = 1920;
    }

    /// <summary>Kept in a file in the save folder (persistentDataPath), so they outlive the app, as on a phone.</summary>
    public static class PlayerPrefs
    {
        static string FilePath => Path.Combine(Application.persistentDataPath, "PlayerPrefs.json");

        static Dictionary<string, int> Read() => File.Exists(FilePath)
            ? JsonSerializer.Deserialize<Dictionary<string, int>>(File.ReadAllText(FilePath))
            : new Dictionary<string, int>();

        public static int GetInt(string key, int defaultValue = 0) => Read().TryGetValue(key, out int v) ? v : defaultValue;

        public static void SetInt(string key, int value)
        {
            Dictionary<string, int> ints = Read();
            ints[key] = value;
            File.WriteAllText(FilePath, JsonSerializer.Serialize(ints));
        }
    }

    /// <summary>
    /// Device stand-in for Unity's bridge to Android's Java classes: it answers Build.VERSION's
    /// SDK_INT from Host.SdkInt, returns a stand-in object for other statics and calls, and logs
    /// each call that a real device would act on (a toast's show, for one).
    /// </summary>
    public class AndroidJavaObject : IDisposable
    {
        readonly string path;
        readonly object[] args;
        public AndroidJavaObject(string className, params object[] args) { path = className; this.args = args; }

        public T GetStatic<T>(string fieldName)
        {
            if (typeof(T) == typeof(int) && fieldName == "SDK_INT") return (T)(object)Host.SdkInt;
            return Make<T>(path + "." + fieldName, new object[0]);
        }
        public T CallStatic<T>(string methodName, params object[] args) => Make<T>(path + "." + methodName, args);
        public void CallStatic(string methodName, params object[] args) => Make<object>(path + "." + methodName, args);
        public T Call<T>(string methodName, params object[] args) => Make<T>(path + "." + methodName, args);
        public void Call(string methodName, params object[] args) => Make<object>(path + "." + methodName, args);

        T Make<T>(string call, object[] callArgs)
        {
            Debug.Log("Android: " + call + "(" + string.Join(", ", callArgs) + ")" + (args.Length > 0 ? " on (" + string.Join(", ", args) + ")" : ""));
            return typeof(T) == typeof(AndroidJavaObject) ? (T)(object)new AndroidJavaObject(call, callArgs) : default;
        }

        public override string ToString() => path;
        public void Dispose() { }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}
