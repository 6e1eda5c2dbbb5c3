// Engine stand-in: time, application and level loading, saved preferences, input, screen, log,
// random numbers, resources, layers and immediate-mode GUI buttons. Not Unity's code.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;

namespace UnityEngine
{
    public static class Time
    {
        public static float timeScale = 1;
        public static float deltaTime { get { return Engine.FrameTime * timeScale; } }
        public static float time { get { return Engine.time; } }
        public static float realtimeSinceStartup { get { return Engine.realTime; } }
    }

    public class AsyncOperation : YieldInstruction
    {
        internal string level;
        public float progress;
        public bool isDone;
    }

    public static class Application
    {
        public static string loadedLevelName = "";
        public static int loadedLevel = -1;
        public static void LoadLevel(string name) { Engine.pendingLevel = name; }
        public static void LoadLevel(int index) { LoadLevel(Engine.Levels[index]); }
        public static AsyncOperation LoadLevelAsync(string name)
        {
            var op = new AsyncOperation { level = name };
            Engine.loads.Add(op);
            return op;
        }
        public static AsyncOperation LoadLevelAsync(int index) { return LoadLevelAsync(Engine.Levels[index]); }
        /// <summary>
        /// Only logs the address, where Unity opens it in the system browser.
        /// </summary>
        public static void OpenURL(string url) { Debug.Log("OpenURL " + url); }
    }

    /// <summary>Saved values, kept in a text file (a key a line) by Save and read back on first use.</summary>
    public static class PlayerPrefs
    {
        /// <summary>Host side: where Save writes.</summary>
        public static string FilePath = "PlayerPrefs.txt";
        static Dictionary<string, object> values;

        static Dictionary<string, object> Values
        {
            get
            {
                if (values != null) return values;
                values = new Dictionary<string, object>();
                if (!File.Exists(FilePath)) return values;
                foreach (var line in File.ReadAllLines(FilePath))
                {
                    string[] p = line.Split('\t');
                    if (p.Length != 3) continue;
                    string key = Unescape(p[1]), text = Unescape(p[2]);
                    values[key] = p[0] == "i" ? int.Parse(text, CultureInfo.InvariantCulture)
                        : p[0] == "f" ? float.Parse(text, CultureInfo.InvariantCulture) : (object)text;
                }
                return values;
            }
        }
        static string Escape(string s) { return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n"); }
        static string Unescape(string s)
        {
            var sb = new StringBuilder();
            for (int i = 0; i < s.Length; i++)
            {
                if (s[i] == '\\' && i + 1 < s.Length) { i++; sb.Append(s[i] == 't' ? '\t' : s[i] == 'n' ? '\n' : s[i]); }
                else sb.Append(s[i]);
            }
            return sb.ToString();
        }

        /// <summary>Host side: drops the values in memory, so the next use reads the file again.</summary>
        public static void Clear() { values = null; }

        public static int GetInt(string key) { return GetInt(key, 0); }
        public static int GetInt(string key, int defaultValue) { object v; return Values.TryGetValue(key, out v) && v is int ? (int)v : defaultValue; }
        public static float GetFloat(string key) { return GetFloat(key, 0f); }
        public static float GetFloat(string key, float defaultValue) { object v; return Values.TryGetValue(key, out v) && v is float ? (float)v : defaultValue; }
        public static string GetString(string key) { return GetString(key, ""); }
        public static string GetString(string key, string defaultValue) { object v; return Values.TryGetValue(key, out v) && v is string ? (string)v : defaultValue; }
        public static void SetInt(string key, int value) { Values[key] = value; }
        public static void SetFloat(string key, float value) { Values[key] = value; }
        public static void SetString(string key, string value) { Values[key] = value ?? ""; }
        public static bool HasKey(string key) { return Values.ContainsKey(key); }
        public static void DeleteAll() { Values.Clear(); }
        public static void Save()
        {
            File.WriteAllLines(FilePath, Values.Select(kv =>
                (kv.Value is int ? "i" : kv.Value is float ? "f" : "s") + "\t" + Escape(kv.Key) + "\t"
                + Escape(Convert.ToString(kv.Value, CultureInfo.InvariantCulture))));
        }
    }

    public static class Input
    {
        public static Vector3 mousePosition { get { return Engine.PointerPosition; } }
        /// <summary>
        /// Only the left button (0) is tracked here, while Unity also reports buttons 1 and 2.
        /// </summary>
        public static bool GetMouseButtonDown(int button) { return button == 0 && Engine.mousePressed; }
        public static bool GetMouseButtonUp(int button) { return button == 0 && Engine.mouseReleased; }
        public static int touchCount { get { return Engine.Touches.Count; } }
        public static Touch GetTouch(int index) { return Engine.Touches[index]; }
    }

    public static class Screen
    {
        /// <summary>
        /// These are fixed, writable fields here, while in Unity they are read-only and give the
        /// real window size in pixels.
        /// </summary>
        public static int width = 450;
        public static int height = 800;
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            string text = message == null ? "Null" : message.ToString();
            Engine.Log.Add(text);
            Console.WriteLine(text);
        }
    }

    public static class Random
    {
        static System.Random generator = new System.Random();
        static int seedValue;
        public static int seed { get { return seedValue; } set { seedValue = value; generator = new System.Random(value); } }
        public static int Range(int min, int max) { return max <= min ? min : generator.Next(min, max); }
        public static float Range(float min, float max) { return min + (float)generator.NextDouble() * (max - min); }
    }

    public static class Resources
    {
        public static T[] LoadAll<T>(string path) where T : Object
        {
            List<Object> items;
            return Engine.resources.TryGetValue(path.TrimEnd('/'), out items) || Engine.resources.TryGetValue(path, out items)
                ? items.OfType<T>().ToArray() : new T[0];
        }
    }

    public struct LayerMask
    {
        static readonly Dictionary<string, int> layers = new Dictionary<string, int>();
        public static int NameToLayer(string layerName)
        {
            int n;
            // Any unknown name gets the next number from 8, in order of first request, so the
            // first name asked for gets 8; Unity returns -1 for a layer name that is not defined.
            if (!layers.TryGetValue(layerName, out n)) layers[layerName] = n = 8 + layers.Count;
            return n;
        }
    }

    public static class GUILayout
    {
        /// <summary>
        /// Draws nothing and is true while Engine.guiClicked holds this exact text, unlike Unity,
        /// which draws the button and reports a real click.
        /// </summary>
        public static bool Button(string text) { return Engine.guiClicked.Contains(text); }
    }

    public class TextAsset : Object
    {
        public string text = "";
    }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public float volume = 1;
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position) { PlayClipAtPoint(clip, position, 1); }
        /// <summary>
        /// Plays nothing and ignores position and volume, only logging the clip name, where Unity
        /// plays the clip at that point.
        /// </summary>
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume) { Debug.Log("PlayClipAtPoint " + (clip == null ? "null" : clip.name)); }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
    }

    public class SpriteRenderer : Renderer
    {
        public Color color = Color.white;
    }

    /// <summary>Keeps the parameters the scripts set so that they can be read back.</summary>
    public class Animator : Behaviour
    {
        readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
        public void SetInteger(string name, int value) { parameters[name] = value; }
        public void SetFloat(string name, float value) { parameters[name] = value; }
        public void SetBool(string name, bool value) { parameters[name] = value; }
        public void SetTrigger(string name) { parameters[name] = true; }
        public int GetInteger(string name) { object v; return parameters.TryGetValue(name, out v) && v is int ? (int)v : 0; }
    }

    public class AnimationState
    {
        public float speed = 1;
    }

    public class Animation : Behaviour
    {
        readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
        public AnimationState this[string clip]
        {
            get
            {
                AnimationState s;
                // Any name yields a state, made on first use, while Unity returns null for a clip
                // the component does not have.
                if (!states.TryGetValue(clip, out s)) states[clip] = s = new AnimationState();
                return s;
            }
        }
    }

    [AttributeUsage(AttributeTargets.All)] public class HideInInspector : Attribute { }
    [AttributeUsage(AttributeTargets.All)] public class ExecuteInEditMode : Attribute { }
    [AttributeUsage(AttributeTargets.All)] public class AddComponentMenu : Attribute { public AddComponentMenu(string menu) { } }
    [AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
    public class RequireComponent : Attribute { public RequireComponent(Type type) { } }
}
