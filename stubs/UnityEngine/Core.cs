// Stand-in for Unity's runtime services that the scripts call: Application, Time, PlayerPrefs (kept in a file in
// persistentDataPath), Resources (text files beside the program), Debug, WWW (a real HTTP GET), Input, Screen and
// the small types and attributes that go with them.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Text.Json;
using System.Threading.Tasks;

namespace UnityEngine
{
    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }
    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }
    public enum KeyCode { None, Escape, Alpha1, Alpha2 }
    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
    public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }
    public enum ForceMode { Force, Acceleration, Impulse, VelocityChange }

    public static class Application
    {
        public static string productName => Assembly.GetEntryAssembly()?.GetName().Name ?? "Game";
        public static string dataPath => Path.Combine(AppContext.BaseDirectory, "Data");
        public static string persistentDataPath =>
            Environment.GetEnvironmentVariable("PERSISTENT_DATA_PATH") is string p && p != ""
                ? p : Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), productName);
        /// <summary>
        /// Always reports a network, where Unity reports the device's real state.
        /// </summary>
        public static NetworkReachability internetReachability => NetworkReachability.ReachableViaLocalAreaNetwork;
        /// <summary>
        /// Only logs the URL and opens nothing, unlike Unity, which opens it in the browser.
        /// </summary>
        public static void OpenURL(string url) => Debug.Log("OpenURL " + url);
        public static void Quit() => UnityHost.Quit();
        public static void LoadLevel(int index) => UnityHost.LoadAtEndOfFrame(index);
        public static void LoadLevel(string name) => UnityHost.LoadAtEndOfFrame(UnityHost.SceneIndex(name));
        public static AsyncOperation LoadLevelAsync(int index) => UnityHost.LoadAsync(index);
        public static AsyncOperation LoadLevelAsync(string name) => UnityHost.LoadAsync(UnityHost.SceneIndex(name));
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
        public static float timeSinceLevelLoad { get; internal set; }
        public static float timeScale = 1;
    }

    public static class PlayerPrefs
    {
        class Store
        {
            public Dictionary<string, int> Ints { get; set; } = new Dictionary<string, int>();
            public Dictionary<string, float> Floats { get; set; } = new Dictionary<string, float>();
            public Dictionary<string, string> Strings { get; set; } = new Dictionary<string, string>();
        }
        static Store store;
        static string loadedFrom;
        static string File => Path.Combine(Application.persistentDataPath, "PlayerPrefs.json");

        static Store Data
        {
            get
            {
                if (store == null || loadedFrom != File)
                {
                    loadedFrom = File;
                    store = System.IO.File.Exists(File) ? JsonSerializer.Deserialize<Store>(System.IO.File.ReadAllText(File)) : new Store();
                }
                return store;
            }
        }
        internal static void Reload() => store = null;
        static void Save()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(File));
            System.IO.File.WriteAllText(File, JsonSerializer.Serialize(store));
        }
        static void Remove(string key)
        {
            Data.Ints.Remove(key); Data.Floats.Remove(key); Data.Strings.Remove(key);
        }
        static void Set<T>(Dictionary<string, T> into, string key, T value)
        {
            Remove(key);
            into[key] = value;
            // Each change is written to the file at once, while Unity keeps changes in memory
            // until PlayerPrefs.Save or a normal quit.
            Save();
        }

        public static int GetInt(string key, int defaultValue = 0) => Data.Ints.TryGetValue(key, out var v) ? v : defaultValue;
        public static float GetFloat(string key, float defaultValue = 0) => Data.Floats.TryGetValue(key, out var v) ? v : defaultValue;
        public static string GetString(string key, string defaultValue = "") => Data.Strings.TryGetValue(key, out var v) ? v : defaultValue;
        public static void SetInt(string key, int value) => Set(Data.Ints, key, value);
        public static void SetFloat(string key, float value) => Set(Data.Floats, key, value);
        public static void SetString(string key, string value) => Set(Data.Strings, key, value);
        public static bool HasKey(string key) => Data.Ints.ContainsKey(key) || Data.Floats.ContainsKey(key) || Data.Strings.ContainsKey(key);
        public static void DeleteKey(string key)
        {
            Remove(key);
            Save();
        }
        public static void DeleteAll()
        {
            store = new Store();
            Save();
        }
    }

    public class TextAsset : Object
    {
        public string text { get; internal set; }
    }

    public static class Resources
    {
        // A TextAsset with the text of Resources/<path>.<any extension> beside the program, or null.
        public static Object Load(string path)
        {
            var full = Path.Combine(AppContext.BaseDirectory, "Resources", path);
            var dir = Path.GetDirectoryName(full);
            var file = Directory.Exists(dir) ? Directory.GetFiles(dir, Path.GetFileName(full) + ".*").FirstOrDefault() : null;
            return file == null ? null : new TextAsset { name = Path.GetFileName(full), text = System.IO.File.ReadAllText(file) };
        }
    }

    public static class Debug
    {
        public static void Log(object message) => Write(message?.ToString() ?? "Null");
        public static void LogError(object message) => Write("Error: " + message);
        static void Write(string line)
        {
            UnityHost.Log.Add(line);
            Console.WriteLine(line);
        }
    }

    public class YieldInstruction { }
    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public class AsyncOperation : YieldInstruction
    {
        internal int scene;
        public bool isDone { get; internal set; }
        public float progress { get; internal set; }
    }

    // A real HTTP GET in the background. WWW_ORIGIN, when set, replaces the URL's scheme and host.
    public class WWW
    {
        static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
        readonly Task task;
        public string error { get; private set; }
        public string text { get; private set; }
        public string data => text;
        public bool isDone => task.IsCompleted;

        public WWW(string url)
        {
            var origin = Environment.GetEnvironmentVariable("WWW_ORIGIN");
            if (!string.IsNullOrEmpty(origin)) url = origin.TrimEnd('/') + new Uri(url).PathAndQuery;
            task = Task.Run(async () =>
            {
                try
                {
                    var response = await client.GetAsync(url);
                    if (response.IsSuccessStatusCode) text = await response.Content.ReadAsStringAsync();
                    else error = (int)response.StatusCode + " " + response.ReasonPhrase;
                }
                catch (Exception e) { error = e.Message; }
            });
        }

        // Gives the download a moment of real time each frame, so a frame-driven host doesn't outrun it.
        internal bool Wait() => task.Wait(50) || isDone;
    }

    public struct Touch
    {
        public Vector2 position;
        public TouchPhase phase;
    }

    public static class Input
    {
        internal static readonly HashSet<KeyCode> keysUp = new HashSet<KeyCode>();
        internal static readonly List<Touch> touches = new List<Touch>();
        public static bool GetKeyUp(KeyCode key) => keysUp.Contains(key);
        public static int touchCount => touches.Count;
        public static Touch GetTouch(int index) => touches[index];
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed at 1280 by 720 and assignable, while Unity's width and height are read-only and
        /// give the real window.
        /// </summary>
        public static int width = 1280;
        public static int height = 720;
        public static int sleepTimeout;
    }

    public static class QualitySettings
    {
        public static int vSyncCount = 1;
    }

    public static class RenderSettings
    {
        public static Material skybox;
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public class SpaceAttribute : Attribute { public SpaceAttribute(float height) { } }
    [AttributeUsage(AttributeTargets.Field)]
    public class RangeAttribute : Attribute { public RangeAttribute(float min, float max) { } }
}
