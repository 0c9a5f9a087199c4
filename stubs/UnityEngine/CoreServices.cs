/*
 * Stand-in for Unity's scene manager, PlayerPrefs, Resources, Input, Screen, Application, Debug,
 * Camera and GUI: plain in-memory versions that the host sets and reads.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine.Events;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single }

    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        static string pending;
        static Scene active;

        /// <summary>Raised when a loaded scene takes effect; the host builds that scene's objects here.</summary>
        public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;

        public static Scene GetActiveScene() => active;
        public static void LoadScene(string sceneName) => pending = sceneName;
        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            pending = sceneName;
            return new AsyncOperation(sceneName);
        }

        internal static void LoadPending()
        {
            if (pending == null) return;
            active = new Scene { name = pending };
            pending = null;
            Engine.ClearScene();
            Time.levelStart = Time.now;
            sceneLoaded?.Invoke(active, LoadSceneMode.Single);
        }

        internal static void Reset()
        {
            sceneLoaded = null;
            pending = null;
            active = new Scene { name = "" };
        }
    }
}

namespace UnityEngine
{
    using UnityEngine.SceneManagement;

    public class AsyncOperation : YieldInstruction
    {
        readonly string scene;
        internal AsyncOperation(string scene) => this.scene = scene;
        public bool isDone => SceneManager.GetActiveScene().name == scene;
    }

    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public static int GetInt(string key, int defaultValue = 0) => values.TryGetValue(key, out var v) && v is int i ? i : defaultValue;
        public static float GetFloat(string key, float defaultValue = 0f) => values.TryGetValue(key, out var v) && v is float f ? f : defaultValue;
        public static string GetString(string key, string defaultValue = "") => values.TryGetValue(key, out var v) && v is string s ? s : defaultValue;
        public static void SetInt(string key, int value) => values[key] = value;
        public static void SetFloat(string key, float value) => values[key] = value;
        public static void SetString(string key, string value) => values[key] = value;
        public static bool HasKey(string key) => values.ContainsKey(key);
        public static void DeleteKey(string key) => values.Remove(key);
        public static void DeleteAll() => values.Clear();
        /// <summary>
        /// Values live only in the static dictionary and are lost when the process ends, unlike
        /// Unity, which writes them to disk.
        /// </summary>
        public static void Save() { }
    }

    public class TextAsset : Object
    {
        public string text { get; internal set; }
    }

    // Reads the Resources/ folder copied beside the assemblies.
    public static class Resources
    {
        static string Root => Path.Combine(AppContext.BaseDirectory, "Resources");

        public static T Load<T>(string path) where T : Object
        {
            string dir = Path.Combine(Root, Path.GetDirectoryName(path) ?? "");
            if (!Directory.Exists(dir)) return null;
            var file = Directory.GetFiles(dir, Path.GetFileName(path) + ".*").FirstOrDefault();
            return file == null ? null : Make<T>(file);
        }

        public static T[] LoadAll<T>(string path) where T : Object
        {
            string dir = Path.Combine(Root, path);
            if (!Directory.Exists(dir)) return new T[0];
            return Directory.GetFiles(dir).OrderBy(f => Path.GetFileNameWithoutExtension(f).Length).ThenBy(f => f)
                .Select(Make<T>).Where(a => a != null).ToArray();
        }

        static T Make<T>(string file) where T : Object
        {
            Object asset;
            switch (Path.GetExtension(file))
            {
                case ".txt": asset = new TextAsset { text = File.ReadAllText(file) }; break;
                // The prefab file's contents are never read: the asset is an empty GameObject
                // named after the file, unlike Unity, which loads the saved hierarchy.
                case ".prefab": asset = Engine.Prefab(new GameObject()); break;
                case ".wav": asset = new AudioClip(); break;
                case ".png": asset = typeof(T) == typeof(Sprite) ? new Sprite() : (Object)new Texture2D(); break;
                default: return null;
            }
            asset.name = Path.GetFileNameWithoutExtension(file);
            return asset as T;
        }
    }

    public struct Touch
    {
        public Vector2 position;
    }

    /// <summary>Input for the next frame, set by the host; Down and Up hold for one frame.</summary>
    public static class Input
    {
        static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>(), keysDown = new HashSet<KeyCode>(), keysUp = new HashSet<KeyCode>();
        static readonly bool[] buttons = new bool[3], buttonsDown = new bool[3], buttonsUp = new bool[3];
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        static Touch[] touchList = new Touch[0];

        public static Vector3 mousePosition { get; set; }
        public static int touchCount => touchList.Length;
        public static Touch[] touches { get => touchList; set => touchList = value; }
        public static Touch GetTouch(int index) => touchList[index];
        public static bool GetKey(KeyCode key) => keys.Contains(key);
        /// <summary>
        /// An unknown name gives false here, unlike Unity, which throws ArgumentException. Names
        /// are compared with the KeyCode enum names, not Unity's key names such as "left shift".
        /// </summary>
        public static bool GetKey(string name) => keys.Any(k => k.ToString().Equals(name, StringComparison.OrdinalIgnoreCase));
        public static bool GetKeyDown(KeyCode key) => keysDown.Contains(key);
        public static bool GetKeyUp(KeyCode key) => keysUp.Contains(key);
        public static bool GetMouseButton(int button) => buttons[button];
        public static bool GetMouseButtonDown(int button) => buttonsDown[button];
        public static bool GetMouseButtonUp(int button) => buttonsUp[button];
        /// <summary>
        /// An axis that was never set gives 0 here, unlike Unity, which throws ArgumentException
        /// for an axis that is not set up. No smoothing is applied.
        /// </summary>
        public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out var v) ? v : 0f;

        public static void SetKey(KeyCode key, bool pressed)
        {
            if (pressed && keys.Add(key)) keysDown.Add(key);
            if (!pressed && keys.Remove(key)) keysUp.Add(key);
        }
        public static void SetMouseButton(int button, bool pressed)
        {
            if (pressed && !buttons[button]) buttonsDown[button] = true;
            if (!pressed && buttons[button]) buttonsUp[button] = true;
            buttons[button] = pressed;
        }
        public static void SetAxis(string axisName, float value) => axes[axisName] = value;

        internal static void EndFrame()
        {
            keysDown.Clear();
            keysUp.Clear();
            Array.Clear(buttonsDown, 0, 3);
            Array.Clear(buttonsUp, 0, 3);
        }

        internal static void Reset()
        {
            EndFrame();
            keys.Clear();
            Array.Clear(buttons, 0, 3);
            axes.Clear();
            touchList = new Touch[0];
            mousePosition = Vector3.zero;
        }
    }

    public static class Screen
    {
        /// <summary>
        /// The size stays 1080 by 1920 until the host sets it, whatever the real display is.
        /// </summary>
        public static int width { get; set; } = 1080;
        public static int height { get; set; } = 1920;
    }

    public enum LogType { Log, Exception }

    public static class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);
        /// <summary>Raised for every message Debug logs.</summary>
        public static event LogCallback logMessageReceived;
        internal static void Logged(string text, LogType type)
        {
            Console.WriteLine(text);
            logMessageReceived?.Invoke(text, Environment.StackTrace, type);
        }
        public static int targetFrameRate { get; set; } = -1;
        public static NetworkReachability internetReachability { get; set; } = NetworkReachability.ReachableViaLocalAreaNetwork;
        /// <summary>Set once the code asked to quit.</summary>
        public static bool quitRequested { get; set; }
        /// <summary>
        /// Only the flag is set, and nothing shuts down, unlike Unity, which closes the player.
        /// </summary>
        public static void Quit() => quitRequested = true;
    }

    public static class Debug
    {
        public static void Log(object message) => Application.Logged(message?.ToString(), LogType.Log);
        public static void LogException(Exception exception) => Application.Logged("Exception: " + exception, LogType.Exception);
        /// <summary>
        /// Nothing happens, unlike Unity, which pauses the editor.
        /// </summary>
        public static void Break() { }
    }

    // An orthographic camera looking down +z with no rotation; the screen is Screen's size.
    public class Camera : Behaviour
    {
        /// <summary>
        /// The projection code below never reads this field, so setting it to false does not switch
        /// to a perspective projection.
        /// </summary>
        public bool orthographic = true;
        public float orthographicSize = 5f;

        public static Camera main => Object.FindObjectsOfType<Camera>().FirstOrDefault(c => c.enabled && c.CompareTag("MainCamera"));
        public int pixelWidth => Screen.width;
        public int pixelHeight => Screen.height;
        public float aspect => (float)Screen.width / Screen.height;

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            var v = WorldToViewportPoint(position);
            return new Vector3(v.x * pixelWidth, v.y * pixelHeight, v.z);
        }
        public Vector3 WorldToViewportPoint(Vector3 position)
        {
            var d = position - transform.position;
            return new Vector3(0.5f + d.x / (2 * orthographicSize * aspect), 0.5f + d.y / (2 * orthographicSize), d.z);
        }
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            var c = transform.position;
            return new Vector3(c.x + (position.x / pixelWidth - 0.5f) * 2 * orthographicSize * aspect,
                c.y + (position.y / pixelHeight - 0.5f) * 2 * orthographicSize, c.z + position.z);
        }
    }

    public enum TextAnchor { UpperLeft }

    public class GUIStyleState
    {
        public Color textColor;
    }

    public class GUIStyle
    {
        public TextAnchor alignment;
        public int fontSize;
        public GUIStyleState normal = new GUIStyleState();
    }

    // Editor drawing: nothing is drawn.
    public static class Gizmos
    {
        public static Color color { get; set; }
        public static void DrawLine(Vector3 from, Vector3 to) { }
    }

    public static class GUI
    {
        /// <summary>The last text drawn by GUI.Label.</summary>
        public static string lastLabel { get; private set; }
        public static void Label(Rect position, string text, GUIStyle style) => lastLabel = text;
    }
}
