// Stand-in for Unity's runtime services (UnityEngine): time, input, screen, log, prefs, resources, scenes.
// Not Unity: every value here is set by the host (EngineHost.Host) or by the game's scripts.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public enum KeyCode { Escape, E, Mouse0, Mouse1 }
    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
    public enum RuntimePlatform { LinuxPlayer, Android, IPhonePlayer }
    public enum SystemLanguage { English, Russian }

    public struct Touch
    {
        public Vector2 position;
        public TouchPhase phase;
    }

    public static class Time
    {
        public static float deltaTime;
        public static float time;
        public static float timeScale = 1f;
    }

    public static class Screen
    {
        public static int width = 1280;
        public static int height = 720;
    }

    public static class Input
    {
        internal static readonly HashSet<KeyCode> pressed = new HashSet<KeyCode>(), down = new HashSet<KeyCode>();
        internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        internal static readonly List<Touch> touchList = new List<Touch>();
        public static Vector3 acceleration;

        public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
        /// <summary>
        /// An axis the host never set reads 0 here; Unity throws an ArgumentException for an axis
        /// that is not set up in its Input Manager.
        /// </summary>
        public static float GetAxis(string axisName) { return axes.TryGetValue(axisName, out float v) ? v : 0f; }
        public static Touch[] touches { get { return touchList.ToArray(); } }

        internal static void BeginFrame() { down.UnionWith(pressed); pressed.Clear(); }

        // A touch that began or ended is seen for one frame; one that is held reads Stationary after.
        internal static void EndFrame()
        {
            down.Clear();
            touchList.RemoveAll(t => t.phase == TouchPhase.Ended || t.phase == TouchPhase.Canceled);
            for (int i = 0; i < touchList.Count; i++) { Touch t = touchList[i]; t.phase = TouchPhase.Stationary; touchList[i] = t; }
        }

        internal static void Reset() { pressed.Clear(); down.Clear(); axes.Clear(); touchList.Clear(); acceleration = Vector3.zero; }
    }

    public static class Debug
    {
        internal static readonly List<string> log = new List<string>(), errors = new List<string>();
        internal static Action<string> onLog, onError;

        public static void Log(object message) { string s = message == null ? "Null" : message.ToString(); log.Add(s); onLog?.Invoke(s); }
        /// <summary>
        /// Warnings go into the same list and callback as Log here, with no warning type of their
        /// own as in Unity's console.
        /// </summary>
        public static void LogWarning(object message) { Log(message); }
        public static void LogError(object message) { string s = message == null ? "Null" : message.ToString(); errors.Add(s); onError?.Invoke(s); }
    }

    public class TextAsset : Object
    {
        public string text;
    }

    public static class Resources
    {
        internal static readonly Dictionary<string, Object> registered = new Dictionary<string, Object>();

        // A prefab the host registered under that path, else a text file from the Resources folder.
        public static Object Load(string path)
        {
            if (registered.TryGetValue(path, out Object o)) return o;
            string dir = Path.Combine(AppContext.BaseDirectory, "Resources");
            foreach (string ext in new[] { ".xml", ".txt", ".json", ".bytes", "" })
            {
                string file = Path.Combine(dir, path + ext);
                if (File.Exists(file)) return new TextAsset { name = Path.GetFileName(path), text = File.ReadAllText(file) };
            }
            return null;
        }
    }

    public static class PlayerPrefs
    {
        internal static readonly Dictionary<string, object> values = new Dictionary<string, object>();
        internal static string file;

        public static int GetInt(string key) { return GetInt(key, 0); }
        public static int GetInt(string key, int defaultValue) { return values.TryGetValue(key, out object v) && v is int i ? i : defaultValue; }
        public static float GetFloat(string key) { return GetFloat(key, 0f); }
        public static float GetFloat(string key, float defaultValue) { return values.TryGetValue(key, out object v) && v is float f ? f : defaultValue; }
        public static string GetString(string key) { return GetString(key, ""); }
        public static string GetString(string key, string defaultValue) { return values.TryGetValue(key, out object v) && v is string s ? s : defaultValue; }
        public static void SetInt(string key, int value) { values[key] = value; }
        public static void SetFloat(string key, float value) { values[key] = value; }
        public static void SetString(string key, string value) { values[key] = value; }

        // Writes "key<TAB>type<TAB>value" lines to the file the host names; without one it keeps them in memory.
        public static void Save()
        {
            if (file == null) return;
            File.WriteAllLines(file, values.Select(p => p.Key + "\t" + (p.Value is int ? "i" : p.Value is float ? "f" : "s") + "\t" +
                (p.Value is float f ? f.ToString("R", CultureInfo.InvariantCulture) : Convert.ToString(p.Value, CultureInfo.InvariantCulture).Replace("\n", "\\n"))));
        }

        internal static void Load(string path)
        {
            file = path;
            if (!File.Exists(path)) return;
            foreach (string line in File.ReadAllLines(path))
            {
                string[] p = line.Split('\t');
                if (p.Length != 3) continue;
                values[p[0]] = p[1] == "i" ? int.Parse(p[2], CultureInfo.InvariantCulture) : p[1] == "f" ? float.Parse(p[2], CultureInfo.InvariantCulture) : (object)p[2].Replace("\\n", "\n");
            }
        }
    }

    public static class Application
    {
        internal static readonly List<string> scenes = new List<string>();
        internal static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
        internal static readonly List<string> openedUrls = new List<string>();
        internal static bool quit;
        public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;
        public static SystemLanguage systemLanguage = SystemLanguage.English;
        public static string loadedLevelName { get; private set; } = "";

        // Like Unity, a requested level is loaded when the current (or, between frames, the next) frame ends.
        public static void LoadLevel(string name)
        {
            if (!builders.ContainsKey(name)) { Debug.LogError("Level '" + name + "' couldn't be loaded because it has not been added to the build settings."); return; }
            Engine.pendingScene = name;
        }
        public static void LoadLevel(int index) { LoadLevel(index >= 0 && index < scenes.Count ? scenes[index] : "#" + index); }
        /// <summary>
        /// The returned operation already reports isDone although the level only loads when the
        /// frame ends; in Unity isDone stays false until loading finishes.
        /// </summary>
        public static AsyncOperation LoadLevelAsync(string name) { LoadLevel(name); return new AsyncOperation { isDone = true }; }
        /// <summary>
        /// OpenURL only records the address for the host to inspect, and Quit only sets a flag,
        /// where Unity opens the address and closes the player.
        /// </summary>
        public static void OpenURL(string url) { openedUrls.Add(url); }
        public static void Quit() { quit = true; }

        internal static void LoadNow(string name)
        {
            foreach (GameObject go in Engine.Scene().Where(g => g.transform.parent == null).ToList()) Engine.DestroyNow(go);
            loadedLevelName = name;
            Engine.pendingScene = null;
            Engine.building++;
            try { builders[name](); }
            finally { Engine.building--; }
            Engine.WakeAll();
        }
    }
}
