// Stand-in for the Unity engine: Time, Input, Screen, Debug, Application, Resources, TextAsset,
// audio, colliders and the Tooltip attribute.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Time
    {
        public static float timeScale = 1f;
        public static float deltaTime { get; private set; }
        internal static float time { get; private set; }
        public static float realtimeSinceStartup { get; private set; }

        internal static void Reset()
        {
            timeScale = 1f;
            deltaTime = 0;
            time = 0;
            realtimeSinceStartup = 0;
        }

        internal static void Advance(float seconds)
        {
            deltaTime = seconds * timeScale;
            time += deltaTime;
            realtimeSinceStartup += seconds;
        }
    }

    public static class Screen
    {
        /// <summary>
        /// Always 1080 here, whatever the screen, while Unity reports the real width in pixels.
        /// </summary>
        public static int width { get { return 1080; } }
    }

    public static class Input
    {
        static bool s_Down;
        static Vector3 s_Position;

        public static Vector3 mousePosition { get { return s_Position; } }

        public static bool GetMouseButtonDown(int button)
        {
            return button == 0 && s_Down;
        }

        // A touch at this x during the next frame.
        internal static void Touch(float x)
        {
            s_Down = true;
            s_Position = new Vector3(x, 960, 0);
        }

        internal static void Clear()
        {
            s_Down = false;
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }

    public static class Application
    {
        public static string productName { get { return "Road Run"; } }
        public static string identifier { get { return "com.example.roadrun"; } }

        public static string persistentDataPath
        {
            get
            {
                // Taken from this variable, else a folder under the user's home, while Unity gives
                // a fixed folder for each platform.
                string path = Environment.GetEnvironmentVariable("PERSISTENT_DATA_PATH");
                if (string.IsNullOrEmpty(path)) path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".roadrun");
                return path;
            }
        }

        public static void OpenURL(string url)
        {
            // Only prints the link here; Unity opens it in the browser.
            Console.WriteLine("[url] " + url);
        }
    }

    public class TextAsset : Object
    {
        public string text { get; internal set; }
    }

    public static class Resources
    {
        internal static Dictionary<string, Object> Prefabs = new Dictionary<string, Object>();

        // The prefabs the start registered, else null.
        public static Object Load(string path)
        {
            Object found;
            return Prefabs.TryGetValue(path, out found) ? found : null;
        }

        // Each .json file of the folder under Resources as a TextAsset named without extension.
        public static Object[] LoadAll(string path)
        {
            string folder = Path.Combine(AppContext.BaseDirectory, "Resources", path);
            var assets = new List<Object>();
            if (!Directory.Exists(folder)) return assets.ToArray();
            string[] files = Directory.GetFiles(folder, "*.json");
            Array.Sort(files, StringComparer.Ordinal);
            foreach (string file in files)
            {
                assets.Add(new TextAsset { name = Path.GetFileNameWithoutExtension(file), text = File.ReadAllText(file) });
            }
            return assets.ToArray();
        }

        internal static void Register(string path, GameObject prefab)
        {
            Engine.Roots.Remove(prefab);
            Prefabs[path] = prefab;
        }
    }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool isPlaying { get; private set; }

        public void Play()
        {
            // Only sets the flag when a clip is set, and nothing is heard; unlike Unity, the flag
            // stays true until Stop, not until the clip ends.
            isPlaying = clip != null;
        }

        public void Stop()
        {
            isPlaying = false;
        }
    }

    public class Collider : Component
    {
        public bool enabled = true;
    }

    public class BoxCollider : Collider { }

    [AttributeUsage(AttributeTargets.Field)]
    public class TooltipAttribute : Attribute
    {
        public TooltipAttribute(string tooltip) { }
    }
}
