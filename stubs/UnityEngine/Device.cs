// Stand-in of the game engine's device side, not the engine: input, camera, saved settings,
// resources, sprites, sound, the Android activity (which records and prints what it is asked to
// do) and scene loading.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public enum KeyCode
    {
        Escape = 27
    }

    public static class Input
    {
        public static bool GetMouseButtonDown(int button)
        {
            return button == 0 && Engine.tap;
        }

        public static bool GetKeyDown(KeyCode key)
        {
            return Engine.key == key;
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }

    public class Camera : Component
    {
        /// <summary>
        /// Any active object with a Camera counts here, taken in creation order; Unity's
        /// Camera.main returns the first enabled camera tagged MainCamera.
        /// </summary>
        public static Camera main => Engine.objects.Where(g => g.activeInHierarchy).Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null);
    }

    public static class Application
    {
        public static string persistentDataPath => Directory.CreateDirectory(Environment.GetEnvironmentVariable("PERSISTENT_DATA_PATH")
            ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "bottle-game")).FullName;
    }

    /// <summary>
    /// Kept in PlayerPrefs.txt in the persistent data folder, one "key=value" a line; read at the
    /// first call after the engine's reset.
    /// </summary>
    public static class PlayerPrefs
    {
        internal static string from;

        static Dictionary<string, int> values;

        static Dictionary<string, int> Values()
        {
            if (from == null)
            {
                from = Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt");
                values = File.Exists(from) ? File.ReadAllLines(from).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1])) : new Dictionary<string, int>();
            }
            return values;
        }

        public static int GetInt(string key)
        {
            return Values().TryGetValue(key, out int value) ? value : 0;
        }

        public static bool HasKey(string key)
        {
            return Values().ContainsKey(key);
        }

        public static void SetInt(string key, int value)
        {
            Values()[key] = value;
            // Each SetInt rewrites the whole file at once, while Unity keeps changes in memory
            // until PlayerPrefs.Save or the application quits.
            File.WriteAllLines(from, values.Select(p => p.Key + "=" + p.Value));
        }
    }

    public static class Resources
    {
        internal static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();

        /// <summary>Registers an asset; a GameObject asset leaves the scene.</summary>
        public static void Add(string path, Object asset)
        {
            assets[path] = asset;
            Engine.objects.Remove(asset as GameObject);
        }

        public static T Load<T>(string path) where T : Object
        {
            return assets.TryGetValue(path, out Object asset) ? asset as T : null;
        }
    }

    public class Texture2D : Object
    {
        public readonly int width;

        public readonly int height;

        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
        }
    }

    public class Sprite : Object
    {
        public Texture2D texture { get; private set; }

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
        {
            return new Sprite { texture = texture };
        }
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Component
    {
        public AudioClip clip;

        public bool mute;

        public bool isPlaying { get; private set; }

        public void Play()
        {
            // isPlaying stays true until Stop, even with no clip set; in Unity it turns false when
            // a clip that does not loop ends.
            isPlaying = true;
        }

        public void Stop()
        {
            isPlaying = false;
        }
    }

    public static class Handheld
    {
        public static void Vibrate()
        {
            Engine.Record("vibrate");
        }
    }

    /// <summary>The game's activity: keeps what is set on it and records each call.</summary>
    public class AndroidJavaObject : IDisposable
    {
        readonly Dictionary<string, object> statics = new Dictionary<string, object>();

        public void SetStatic(string fieldName, object value)
        {
            statics[fieldName] = value;
        }

        public void Call(string methodName)
        {
            Engine.Record("activity: " + methodName + string.Concat(statics.Select(p => " " + p.Key + "=" + p.Value)));
            Engine.quit |= methodName == "exit";
        }

        public void Dispose()
        {
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        static readonly AndroidJavaObject activity = new AndroidJavaObject();

        public AndroidJavaClass(string className)
        {
        }

        public T GetStatic<T>(string fieldName) where T : AndroidJavaObject
        {
            return (T)activity;
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;

        public int buildIndex;
    }

    public static class SceneManager
    {
        /// <summary>Takes effect at the end of the step.</summary>
        public static void LoadScene(int sceneBuildIndex)
        {
            Engine.load = sceneBuildIndex;
        }

        public static Scene GetActiveScene()
        {
            return Engine.active;
        }
    }
}
