// Stand-in for the Unity engine's platform services (a host program, not rebuilt): application
// paths and settings, PlayerPrefs kept in a file, input set by the host, the camera, colliders,
// logging, attributes and enums the scripts use.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace UnityEngine
{
    /// <summary>The stand-in's settings, read from the environment; a test may set them.</summary>
    public static class Settings
    {
        /// <summary>PERSISTENT_DATA_PATH: Application.persistentDataPath.</summary>
        public static string PersistentDataPath = Environment.GetEnvironmentVariable("PERSISTENT_DATA_PATH");
        /// <summary>MICROPHONE_INPUT: a WAV or MP3 file that is the signal of the one microphone.</summary>
        public static string MicrophoneInput = Environment.GetEnvironmentVariable("MICROPHONE_INPUT");
    }

    public enum RuntimePlatform { OSXEditor, WindowsPlayer, WindowsEditor, IPhonePlayer, LinuxPlayer }

    public enum SystemLanguage { Chinese, Danish, English, French, German, Indonesian, Italian, Japanese, Korean, Polish, Portuguese, Russian, Spanish, Turkish, Unknown }

    public enum KeyCode { Escape, P, R }

    public static class Application
    {
        public static string persistentDataPath
        {
            get
            {
                string path = string.IsNullOrEmpty(Settings.PersistentDataPath)
                    ? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "VintageMicrophone")
                    : Settings.PersistentDataPath;
                Directory.CreateDirectory(path);
                return path;
            }
        }

        public static string dataPath { get { return AppContext.BaseDirectory.TrimEnd('/', '\\'); } }
        public static string streamingAssetsPath { get { return dataPath + "/StreamingAssets"; } }
        /// <summary>
        /// Always LinuxPlayer whatever system the host runs on, unlike Unity, which reports the
        /// real platform.
        /// </summary>
        public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }

        /// <summary>From the current culture's English name; Unknown if none fits.</summary>
        public static SystemLanguage systemLanguage
        {
            get
            {
                SystemLanguage language;
                string word = CultureInfo.CurrentCulture.EnglishName.Split(' ', '(')[0];
                return Enum.TryParse(word, out language) ? language : SystemLanguage.Unknown;
            }
        }

        /// <summary>No browser here: prints the URL.</summary>
        public static void OpenURL(string url) { Console.WriteLine("OpenURL " + url); }
    }

    public static class PlayerPrefs
    {
        static Dictionary<string, string> values;
        static string file;

        public static int GetInt(string key)
        {
            string v;
            return Values().TryGetValue(key, out v) && int.TryParse(v, out int i) ? i : 0;
        }

        public static string GetString(string key)
        {
            string v;
            return Values().TryGetValue(key, out v) ? v : "";
        }

        public static void SetInt(string key, int value) { SetString(key, value.ToString(CultureInfo.InvariantCulture)); }

        public static void SetString(string key, string value)
        {
            Values()[key] = value;
            // The whole dictionary is rewritten to the file on every set, and line breaks in a
            // value become spaces, unlike Unity, which keeps the string as given and writes to
            // disk on Save or at quit.
            File.WriteAllLines(file, values.Select(p => p.Key + "\t" + p.Value.Replace("\n", " ")));
        }

        /// <summary>Read again from the file on the next call, as after a restart.</summary>
        internal static void Unload() { values = null; }

        static Dictionary<string, string> Values()
        {
            string path = Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt");
            if (values == null || file != path)
            {
                file = path;
                values = File.Exists(path)
                    ? File.ReadAllLines(path).Select(l => l.Split('\t')).Where(p => p.Length == 2).ToDictionary(p => p[0], p => p[1])
                    : new Dictionary<string, string>();
            }
            return values;
        }
    }

    public static class Resources
    {
        public static void UnloadUnusedAssets() { }

        /// <summary>No asset database here.</summary>
        public static Object Load(string path, Type systemTypeInstance) { return null; }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        public static void LogWarning(object message) { Console.WriteLine("Warning: " + message); }
        public static void LogError(object message) { Console.WriteLine("Error: " + message); }
        public static void LogException(Exception exception) { Console.WriteLine("Exception: " + exception); }
    }

    public struct Touch
    {
        public Vector2 position;
    }

    /// <summary>One pointer, both mouse button 0 and touch 0, and keys, set by the host.</summary>
    public static class Input
    {
        static bool held, down, up;
        static Vector3 pointer;
        static readonly HashSet<string> keys = new HashSet<string>();

        public static bool multiTouchEnabled;
        public static bool simulateMouseWithTouches;

        public static bool GetMouseButtonDown(int button) { return button == 0 && down; }
        public static bool GetMouseButtonUp(int button) { return button == 0 && up; }
        public static bool GetMouseButton(int button) { return button == 0 && held; }
        public static Vector3 mousePosition { get { return pointer; } }
        /// <summary>
        /// At most one touch, present exactly while the pointer is held; GetTouch below ignores its
        /// index and returns the one pointer, unlike Unity, which keeps a separate entry per
        /// finger.
        /// </summary>
        public static int touchCount { get { return held ? 1 : 0; } }
        public static Touch GetTouch(int index) { return new Touch { position = pointer }; }
        public static bool GetKeyDown(string name) { return keys.Contains(name); }
        public static bool GetKeyDown(KeyCode key) { return keys.Contains(key.ToString().ToLowerInvariant()); }

        /// <summary>Host: the pointer, in screen pixels, and whether it is down.</summary>
        public static void SetPointer(bool isDown, Vector2 screenPosition)
        {
            down |= isDown && !held;
            up |= !isDown && held;
            held = isDown;
            pointer = screenPosition;
        }

        /// <summary>Host: a key pressed for the next frame.</summary>
        public static void PressKey(string name) { keys.Add(name); }

        internal static void EndFrame()
        {
            down = up = false;
            keys.Clear();
        }
    }

    /// <summary>Orthographic, half-height 1, on a 1280 x 720 screen.</summary>
    public class Camera : Behaviour
    {
        public static Camera main
        {
            get { return GameObject.FindGameObjectsWithTag("MainCamera").Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null); }
        }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            // The camera's own position and size are ignored, unlike Unity, which maps through
            // them: here screen centre (640, 360) always gives world (0, 0) and the top edge, y
            // 720, gives y 1.
            return new Vector3((position.x - 640) / 360f, (position.y - 360) / 360f, position.z);
        }
    }

    public class Collider : Component
    {
        public bool enabled = true;
    }

    public class BoxCollider : Collider
    {
        public Vector3 size;
    }

    public class SphereCollider : Collider
    {
        public float radius;
    }

    public static class JsonUtility
    {
        public static T FromJson<T>(string json)
        {
            return JsonSerializer.Deserialize<T>(json, new JsonSerializerOptions { IncludeFields = true });
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HideInInspector : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public class RangeAttribute : Attribute
    {
        public RangeAttribute(float min, float max) { }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute
    {
        public RequireComponent(Type type) { }
    }
}
