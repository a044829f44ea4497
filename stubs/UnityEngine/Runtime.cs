// Engine stand-in: time, input, screen, levels, saved settings, resources and logging. What the
// engine would read from the device is set by EngineHost.Host for each frame.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using EngineHost;

namespace UnityEngine
{
    public enum RuntimePlatform { LinuxPlayer, IPhonePlayer, Android }

    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public enum KeyCode { Escape, Space, Z }

    public static class Time
    {
        public static float timeScale { get; set; } = 1f;
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
        public static float unscaledTime { get; internal set; }
        public static float timeSinceLevelLoad { get; internal set; }
    }

    public static class Screen
    {
        public static int width { get; internal set; } = 960;
        public static int height { get; internal set; } = 540;
    }

    public struct Touch
    {
        public Vector2 position { get; set; }
        public int fingerId { get; set; }
        public TouchPhase phase { get; set; }
    }

    public static class Input
    {
        internal static readonly HashSet<string> keysDown = new HashSet<string>(), keysUp = new HashSet<string>();
        internal static readonly List<Touch> touches = new List<Touch>();
        internal static bool mouseDown, mouseUp;

        public static bool GetKeyDown(string name) => keysDown.Contains(name);
        public static bool GetKeyUp(string name) => keysUp.Contains(name);
        public static bool GetKeyDown(KeyCode key) => GetKeyDown(key.ToString().ToLowerInvariant());
        public static bool GetKeyUp(KeyCode key) => GetKeyUp(key.ToString().ToLowerInvariant());

        public static Vector3 mousePosition { get; internal set; }
        /// <summary>
        /// Only button 0 ever reports a press or release in this stub, while Unity also reports the
        /// right (1) and middle (2) buttons.
        /// </summary>
        public static bool GetMouseButtonDown(int button) => button == 0 && mouseDown;
        public static bool GetMouseButtonUp(int button) => button == 0 && mouseUp;

        public static int touchCount => touches.Count;
        public static Touch GetTouch(int index) => touches[index];
    }

    public static class Application
    {
        public static string loadedLevelName { get; internal set; } = "";
        public static int loadedLevel { get; internal set; }
        public static RuntimePlatform platform { get; internal set; }
        public static NetworkReachability internetReachability { get; internal set; }

        /// <summary>Loads the scene at the end of the frame.</summary>
        public static void LoadLevel(string name) => Host.pendingLevel = name;

        /// <summary>Loads the scene at that place in the host's build order.</summary>
        public static void LoadLevel(int index) => Host.pendingLevel = Host.BuildOrder[index];

        /// <summary>No browser here: the address is recorded in Host.OpenedUrls.</summary>
        public static void OpenURL(string url) => Host.OpenedUrls.Add(url);
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Only int settings exist, and they live in this dictionary for the life of the process,
        /// unlike Unity, which also stores floats and strings and writes them to disk.
        /// </summary>
        internal static readonly Dictionary<string, int> ints = new Dictionary<string, int>();

        public static int GetInt(string key, int defaultValue = 0) => ints.TryGetValue(key, out int value) ? value : defaultValue;
        public static void SetInt(string key, int value) => ints[key] = value;
        public static void DeleteAll() => ints.Clear();
    }

    public static class Resources
    {
        /// <summary>A blank placeholder named path where the game ships a file Resources/path.*, else null.</summary>
        public static Object Load(string path, Type systemTypeInstance = null)
        {
            string folder = Path.Combine(AppContext.BaseDirectory, "Resources");
            if (!Directory.Exists(folder) || !Directory.GetFiles(folder, path + ".*").Any()) return null;
            if (systemTypeInstance == null || systemTypeInstance == typeof(GameObject)) return new GameObject(path, false);
            var asset = (Object)Activator.CreateInstance(systemTypeInstance);
            asset.name = path;
            return asset;
        }
    }

    public static class Debug
    {
        /// <summary>
        /// Messages go into Host.Logs only, and nothing reaches a console as it would with Unity's
        /// logger.
        /// </summary>
        public static void Log(object message) => Host.Logs.Add(message?.ToString());
        public static void LogError(object message) => Host.Logs.Add("Error: " + message);
    }

    public static class Handheld
    {
        /// <summary>Counted in Host.Vibrations.</summary>
        public static void Vibrate() => Host.Vibrations++;
    }

    public static class GUI
    {
        public delegate void WindowFunction(int id);

        public static Rect Window(int id, Rect clientRect, WindowFunction func, string text)
        {
            Host.Windows.Add(text);
            func(id);
            return clientRect;
        }

        /// <summary>True once for a label that the host clicked before this GUI pass.</summary>
        public static bool Button(Rect position, string text) => Host.clicks.Remove(text);
    }

    public class YieldInstruction { }

    public class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class Coroutine : YieldInstruction { }

    public class MissingReferenceException : Exception
    {
        public MissingReferenceException(string message) : base(message) { }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public class HideInInspector : Attribute { }

    [AttributeUsage(AttributeTargets.All)]
    public class AddComponentMenu : Attribute
    {
        public AddComponentMenu(string menuName) { }
    }
}
