// Stand-in for Unity's platform services (Time, Input, Debug, PlayerPrefs, Screen, QualitySettings, SystemInfo,
// Application, Cursor, RenderSettings, ScreenCapture, RemoteSettings, SceneManager, Analytics): plain, in memory but for
// PlayerPrefs, kept in a file as on the device.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time { get; private set; }
        public static int frameCount { get; private set; }
        public static float timeScale = 1f;
        public static float fixedDeltaTime = 0.02f;
        internal static float fixedAccumulator;
        internal static float realtime;
        internal static void Reset() { deltaTime = time = fixedAccumulator = realtime = 0; frameCount = 0; timeScale = 1; fixedDeltaTime = 0.02f; }
        internal static void BeginFrame(float dt) { frameCount++; realtime += dt; deltaTime = dt * timeScale; time += deltaTime; }
    }

    public enum KeyCode { None, Escape, F, C, Tab, Space }
    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
    public struct Touch { public Vector2 position; public Vector2 deltaPosition; public TouchPhase phase; }
    public class Gyroscope { public Quaternion attitude = Quaternion.identity; }

    public static class Input
    {
        internal static HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        internal static Dictionary<string, float> axes = new Dictionary<string, float>();
        static bool held, down, up; static Vector3 mouse, last; static TouchPhase phase;
        internal static void Reset() { keysDown.Clear(); axes.Clear(); held = down = up = false; mouse = last = Vector3.zero; }
        internal static void Mouse(string p, Vector3 pos)
        {
            last = held ? mouse : pos; mouse = pos;
            if (p == "down") { held = down = true; phase = TouchPhase.Began; }
            else if (p == "drag") { held = true; phase = TouchPhase.Moved; }
            else if (p == "up") { up = true; held = false; phase = TouchPhase.Ended; }
        }
        internal static void EndFrame()
        {
            keysDown.Clear(); down = false;
            if (up) up = false;
            if (held) { last = mouse; phase = TouchPhase.Stationary; }
        }
        public static bool GetKeyDown(KeyCode key) => keysDown.Contains(key);
        public static float GetAxis(string name) => axes.TryGetValue(name, out var v) ? v : 0f;
        public static float GetAxisRaw(string name) => GetAxis(name);
        public static bool GetMouseButtonDown(int b) => b == 0 && down;
        public static bool GetMouseButtonUp(int b) => b == 0 && up;
        public static bool GetMouseButton(int b) => b == 0 && held;
        public static Vector3 mousePosition => mouse;
        public static int touchCount => held || up ? 1 : 0;
        public static Touch[] touches => touchCount == 0 ? new Touch[0] : new[] { GetTouch(0) };
        public static Touch GetTouch(int i) => new Touch { position = mouse, deltaPosition = mouse - last, phase = phase };
        public static Gyroscope gyro { get; } = new Gyroscope();
    }

    public struct LayerMask
    {
        public int value;
        public static implicit operator int(LayerMask m) => m.value;
        public static implicit operator LayerMask(int v) => new LayerMask { value = v };
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogError(object message) => Console.WriteLine("Error: " + message);
        public static void LogException(Exception e) => Console.WriteLine("Exception: " + e);
        public static void DrawLine(Vector3 a, Vector3 b) { }
    }

    /// <summary>Kept in a file under persistentDataPath, as on the device: read at first use, written by Save (the host
    /// also saves when the program ends). After Host.Reset (a test) they start empty and never touch the file.</summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, object> prefs;
        static bool kept = true;
        static string FilePath => System.IO.Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt");
        static Dictionary<string, object> Prefs => prefs ??= Read();
        static Dictionary<string, object> Read()
        {
            var d = new Dictionary<string, object>();
            if (!System.IO.File.Exists(FilePath)) return d;
            foreach (var line in System.IO.File.ReadAllLines(FilePath))
            {
                string[] w = line.Split('\t');
                if (w.Length == 3) d[w[0]] = w[1] == "int" ? int.Parse(w[2], CultureInfo.InvariantCulture) : (object)float.Parse(w[2], CultureInfo.InvariantCulture);
            }
            return d;
        }
        internal static void Reset() { prefs = new Dictionary<string, object>(); kept = false; }
        public static int GetInt(string key, int defaultValue = 0) => Prefs.TryGetValue(key, out var v) && v is int i ? i : defaultValue;
        public static float GetFloat(string key, float defaultValue = 0) => Prefs.TryGetValue(key, out var v) && v is float f ? f : defaultValue;
        public static void SetInt(string key, int value) => Prefs[key] = value;
        public static void SetFloat(string key, float value) => Prefs[key] = value;
        public static void Save()
        {
            if (!kept || prefs == null) return;
            System.IO.Directory.CreateDirectory(Application.persistentDataPath);
            System.IO.File.WriteAllLines(FilePath, prefs.Select(p => p.Key + "\t" + (p.Value is int ? "int" : "float") + "\t" + ((IFormattable)p.Value).ToString(null, CultureInfo.InvariantCulture)));
        }
    }

    public struct Resolution { public int width, height; }
    public static class Screen
    {
        public static int width { get; private set; } = 1920;
        public static int height { get; private set; } = 1080;
        public static Resolution currentResolution => new Resolution { width = 1920, height = 1080 };
        public static void SetResolution(int w, int h, bool fullscreen) { width = w; height = h; }
    }

    public enum ShadowQuality { Disable, HardOnly, All }
    public static class QualitySettings
    {
        public static ShadowQuality shadows = ShadowQuality.All;
        static int level;
        public static void SetQualityLevel(int index) { level = index; }
    }
    public static class SystemInfo { public static int systemMemorySize => 4096; }

    public static class Application
    {
        public static bool quitting { get; private set; }
        public static string persistentDataPath => System.IO.Path.Combine(System.IO.Path.GetTempPath(), "sandbox-game");
        public static void OpenURL(string url) => Console.WriteLine("OpenURL " + url);
        public static void Quit() { quitting = true; Console.WriteLine("Application.Quit"); }
        internal static void Reset() { quitting = false; }
    }

    public enum CursorLockMode { None, Locked, Confined }
    public static class Cursor { public static CursorLockMode lockState; public static bool visible = true; }
    public static class RenderSettings { public static Color ambientLight; }
    public static class ScreenCapture
    {
        /// <summary>No screen in this headless host: writes an empty placeholder file.</summary>
        public static void CaptureScreenshot(string filename)
        {
            string path = System.IO.Path.IsPathRooted(filename) ? filename : System.IO.Path.Combine(Application.persistentDataPath, filename);
            System.IO.Directory.CreateDirectory(System.IO.Path.GetDirectoryName(path));
            System.IO.File.WriteAllBytes(path, new byte[0]);
        }
    }
    /// <summary>No settings server here: local values, else the default.</summary>
    public static class RemoteSettings
    {
        internal static Dictionary<string, string> values = new Dictionary<string, string>();
        public static string GetString(string key, string defaultValue = "") => values.TryGetValue(key, out var v) ? v : defaultValue;
    }
}

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }
    public struct Scene
    {
        internal int handle;
        internal Scene(int h) { handle = h; }
        public bool isLoaded { get { int h = handle; return h != 0 && Engine.loaded.Any(s => s.handle == h); } }
    }
    public class AsyncOperation { }
    public static class SceneManager
    {
        public static void LoadScene(int index, LoadSceneMode mode = LoadSceneMode.Single) => Engine.QueueLoad(Engine.registered.FirstOrDefault(s => s.index == index), mode);
        public static void LoadScene(string name, LoadSceneMode mode = LoadSceneMode.Single) => Engine.QueueLoad(Engine.registered.FirstOrDefault(s => s.name == name), mode);
        public static Scene GetSceneByName(string name) => new Scene(Engine.loaded.FirstOrDefault(s => s.name == name)?.handle ?? 0);
        public static AsyncOperation UnloadSceneAsync(string name)
        {
            var s = Engine.loaded.FirstOrDefault(x => x.name == name);
            if (s != null) Engine.Unload(s);
            return new AsyncOperation();
        }
    }
}

namespace UnityEngine.Analytics
{
    public enum AnalyticsResult { Ok }
    public static class Analytics
    {
        public static AnalyticsResult CustomEvent(string customEventName) { Debug.Log("Analytics: " + customEventName); return AnalyticsResult.Ok; }
    }
}
