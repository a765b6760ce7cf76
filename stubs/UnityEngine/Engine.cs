// Stands in for the engine's services: Time, Debug, Input, Screen, Application, PlayerPrefs, SystemInfo, GUILayout, attributes.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
    public static class Time
    {
        internal static double t, real;
        public static float time => (float)t;
        public static float deltaTime { get; internal set; }
        public static float unscaledDeltaTime { get; internal set; }
        /// <summary>
        /// Grows by exactly 0.02 per EngineHost.Step, not with the wall clock as in Unity.
        /// </summary>
        public static float realtimeSinceStartup => (float)real;
        public static int frameCount { get; internal set; }
        public static float timeScale { get; set; } = 1;
        public static float fixedDeltaTime { get; set; } = 0.02f;
    }

    public static class Debug
    {
        public static void Log(object message) => EngineHost.Emit(message?.ToString() ?? "Null");
        public static void LogError(object message) => EngineHost.Emit("error: " + message);
    }

    public static class Input
    {
        internal static bool down, prev;
        public static Vector3 mousePosition { get; internal set; }
        /// <summary>
        /// Only button 0 can ever read as held, where Unity also reports buttons 1 and 2.
        /// </summary>
        public static bool GetMouseButton(int button) => button == 0 && down;
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed at 750 by 1334 whatever the window, where Unity reports the real screen size.
        /// </summary>
        public static int width => 750;
        public static int height => 1334;
    }

    public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13, LinuxEditor = 16 }
    public enum SystemLanguage
    {
        Afrikaans, Arabic, Basque, Belarusian, Bulgarian, Catalan, Chinese, Czech, Danish, Dutch, English, Estonian, Faroese, Finnish,
        French, German, Greek, Hebrew, Hungarian, Icelandic, Indonesian, Italian, Japanese, Korean, Latvian, Lithuanian, Norwegian,
        Polish, Portuguese, Romanian, Russian, SerboCroatian, Slovak, Slovenian, Spanish, Swedish, Thai, Turkish, Ukrainian,
        Vietnamese, ChineseSimplified, ChineseTraditional, Unknown
    }
    public enum FontStyle { Normal, Bold, Italic, BoldAndItalic }

    public static class Application
    {
        static string data;
        /// <summary>
        /// Always iPhone and Simplified Chinese here, unlike Unity, which reports the device the
        /// game runs on.
        /// </summary>
        public static RuntimePlatform platform => RuntimePlatform.IPhonePlayer;
        public static SystemLanguage systemLanguage => SystemLanguage.ChineseSimplified;
        public static string persistentDataPath
        {
            get { if (data == null) EngineHost.SetDataPath(Path.Combine(Directory.GetCurrentDirectory(), "data")); return data; }
            internal set => data = value;
        }
    }

    public static class SystemInfo
    {
        public static string deviceUniqueIdentifier => "0000000000000000000000000000000000000000";
    }

    // Kept in <persistentDataPath>/PlayerPrefs.txt, one "type<TAB>key<TAB>value" line each (i int, s string),
    // written at every change.
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> d = new Dictionary<string, object>();
        static bool loaded;
        static string FileName => Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt");
        static string Esc(string s) => s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r");
        static string Unesc(string s)
        {
            var b = new StringBuilder();
            for (int i = 0; i < s.Length; i++)
                if (s[i] == '\\' && i + 1 < s.Length) { char c = s[++i]; b.Append(c == 't' ? '\t' : c == 'n' ? '\n' : c == 'r' ? '\r' : c); }
                else b.Append(s[i]);
            return b.ToString();
        }
        internal static void Load()
        {
            d.Clear(); loaded = true;
            if (!File.Exists(FileName)) return;
            foreach (var line in File.ReadAllLines(FileName))
            {
                var p = line.Split('\t');
                if (p.Length != 3) continue;
                string k = Unesc(p[1]), v = Unesc(p[2]);
                d[k] = p[0] == "i" ? int.Parse(v, CultureInfo.InvariantCulture) : v;
            }
        }
        static Dictionary<string, object> D { get { if (!loaded) { var _ = Application.persistentDataPath; if (!loaded) Load(); } return d; } }
        static void Set(string key, object v) { D[key] = v; Save(); }
        public static void Save()
        {
            var b = new StringBuilder();
            foreach (var kv in D)
                b.Append(kv.Value is int ? "i" : "s").Append('\t').Append(Esc(kv.Key)).Append('\t')
                 .Append(Esc(Convert.ToString(kv.Value, CultureInfo.InvariantCulture))).Append('\n');
            File.WriteAllText(FileName, b.ToString());
        }
        public static bool HasKey(string key) => D.ContainsKey(key);
        public static int GetInt(string key, int defaultValue = 0) => D.TryGetValue(key, out var v) && v is int i ? i : defaultValue;
        public static string GetString(string key, string defaultValue = "") => D.TryGetValue(key, out var v) && v is string s ? s : defaultValue;
        public static void SetString(string key, string value) => Set(key, value ?? "");
    }

    public sealed class GUILayoutOption { }
    public static class GUILayout
    {
        // True when the host pressed a button with this text for this frame (EngineHost.PressButton).
        public static bool Button(string text, params GUILayoutOption[] options) => EngineHost.pressed.Contains(text);
        /// <summary>
        /// The width and height are dropped, and Button ignores all options, where Unity applies
        /// them to the layout.
        /// </summary>
        public static GUILayoutOption MinWidth(float w) => new GUILayoutOption();
        public static GUILayoutOption MinHeight(float h) => new GUILayoutOption();
    }

    public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
    public class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } }
    public class SerializeField : Attribute { }
}
