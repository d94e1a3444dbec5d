// Stand-in for the Unity engine's services: Debug, PlayerPrefs, Resources, assets, audio, camera, input,
// the Android bridge, animation events and Application.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    /// <summary>
    /// Writes to standard error, so that the screen on standard output stays readable.
    /// </summary>
    public static class Debug
    {
        public static void Log(object message)
        {
            Console.Error.WriteLine(message);
        }

        public static void LogException(Exception exception)
        {
            Console.Error.WriteLine(exception);
        }
    }

    /// <summary>
    /// Values live in memory; Save writes them to FilePath, read back on first use.
    /// </summary>
    public static class PlayerPrefs
    {
        static string path = "PlayerPrefs.txt";
        static Dictionary<string, int> ints;
        static Dictionary<string, string> strings;

        public static string FilePath
        {
            set { path = value; ints = null; strings = null; }
        }

        public static bool HasKey(string key)
        {
            Read();
            return ints.ContainsKey(key) || strings.ContainsKey(key);
        }

        public static int GetInt(string key)
        {
            Read();
            return ints.TryGetValue(key, out int value) ? value : 0;
        }

        public static void SetInt(string key, int value)
        {
            Read();
            strings.Remove(key);
            ints[key] = value;
        }

        public static string GetString(string key)
        {
            Read();
            return strings.TryGetValue(key, out string value) ? value : "";
        }

        public static void SetString(string key, string value)
        {
            Read();
            ints.Remove(key);
            strings[key] = value;
        }

        public static void Save()
        {
            Read();
            List<string> lines = new List<string>();
            foreach (KeyValuePair<string, int> pair in ints)
            {
                lines.Add("i\t" + pair.Key + "\t" + pair.Value.ToString(CultureInfo.InvariantCulture));
            }
            foreach (KeyValuePair<string, string> pair in strings)
            {
                lines.Add("s\t" + pair.Key + "\t" + pair.Value);
            }
            File.WriteAllLines(path, lines);
        }

        static void Read()
        {
            if (ints != null)
            {
                return;
            }
            ints = new Dictionary<string, int>();
            strings = new Dictionary<string, string>();
            if (!File.Exists(path))
            {
                return;
            }
            foreach (string line in File.ReadAllLines(path))
            {
                string[] parts = line.Split('\t', 3);
                if (parts[0] == "i")
                {
                    ints[parts[1]] = int.Parse(parts[2], CultureInfo.InvariantCulture);
                }
                else
                {
                    strings[parts[1]] = parts[2];
                }
            }
        }
    }

    /// <summary>
    /// There is no art here: each asset is a blank placeholder named by its path.
    /// </summary>
    public static class Resources
    {
        public static T Load<T>(string path) where T : Object, new()
        {
            T asset = new T();
            asset.name = path;
            return asset;
        }
    }

    public class Sprite : Object
    {
    }

    public class AudioClip : Object
    {
    }

    /// <summary>
    /// Plays nothing aloud; it keeps the state that the calls leave.
    /// </summary>
    public class AudioSource : Behaviour
    {
        public float volume = 1f;
        public AudioClip clip;
        public bool isPlaying;

        /// <summary>
        /// The clip of the last PlayOneShot, at whatever volume it played.
        /// </summary>
        public AudioClip lastOneShot;

        public void PlayOneShot(AudioClip oneShot)
        {
            lastOneShot = oneShot;
        }

        public void Play()
        {
            isPlaying = true;
        }

        public void Pause()
        {
            isPlaying = false;
        }
    }

    public class Camera : Behaviour
    {
        /// <summary>
        /// The camera on the object tagged "MainCamera".
        /// </summary>
        public static Camera main
        {
            get
            {
                GameObject tagged = GameObject.FindGameObjectWithTag("MainCamera");
                return tagged == null ? null : tagged.GetComponent<Camera>();
            }
        }
    }

    public class Canvas : Behaviour
    {
    }

    public static class Input
    {
        public static bool multiTouchEnabled = true;
    }

    /// <summary>
    /// Finds the loaded class of that full name and calls its static methods, as the JNI bridge would.
    /// </summary>
    public class AndroidJavaClass
    {
        readonly Type type;

        public AndroidJavaClass(string className)
        {
            foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
            {
                type = assembly.GetType(className);
                if (type != null)
                {
                    return;
                }
            }
            throw new Exception("java.lang.ClassNotFoundException: " + className);
        }

        public T CallStatic<T>(string methodName, params object[] args)
        {
            return (T)type.GetMethod(methodName, BindingFlags.Public | BindingFlags.Static).Invoke(null, args);
        }
    }

    public class AnimationEvent
    {
        public float time;
        public string functionName;
    }

    public class AnimationClip : Object
    {
        internal readonly List<AnimationEvent> events = new List<AnimationEvent>();

        public void AddEvent(AnimationEvent animationEvent)
        {
            int i = events.Count;
            while (i > 0 && events[i - 1].time > animationEvent.time)
            {
                i--;
            }
            events.Insert(i, animationEvent);
        }
    }

    /// <summary>
    /// Plays its clip from the start each time its object becomes active; as frames pass it calls
    /// each event's method on the object's scripts.
    /// </summary>
    public class Animation : Behaviour
    {
        public AnimationClip clip;
        float time;
        int next;

        internal void Restart()
        {
            time = 0f;
            next = 0;
        }

        internal void Advance(float deltaTime)
        {
            time += deltaTime;
            while (clip != null && next < clip.events.Count && clip.events[next].time <= time && gameObject.activeInHierarchy)
            {
                string method = clip.events[next++].functionName;
                foreach (Component c in gameObject.components.ToArray())
                {
                    if (c is MonoBehaviour script)
                    {
                        SceneRunner.Call(script, method);
                    }
                }
            }
        }
    }

    public static class Application
    {
        public static event Action quitting;

        /// <summary>
        /// Saves PlayerPrefs, tells the plugins, and unloads the scene.
        /// </summary>
        public static void Quit()
        {
            PlayerPrefs.Save();
            if (quitting != null)
            {
                quitting();
            }
            SceneRunner.Unload();
        }
    }
}
