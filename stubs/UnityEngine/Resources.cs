// Stands in for the engine's asset loading (Resources.Load) and assets: TextAsset, Texture, AudioClip, and the .view prefab format.
//
// Resources.Load(name) looks in EngineHost.ResourcesPath for a file whose path without extension is `name`:
//   name.view -> GameObject tree (a template outside the scene), .png/.jpg -> Texture2D, .wav/.mp3/.ogg -> AudioClip,
//   anything else (.json, .txt) -> TextAsset. Loaded assets are cached: the same name gives the same object.
// View format (UTF-8), one object a line, `#` starts a comment line:
//   PATH [pos=x,y,z] [scale=x,y,z] [| Component field=value; field=value] [| Component ...]
// PATH is relative to the root, which is the file itself (named after it); `.` is the root. Missing parents are
// created active. A leading `!` makes that object inactive. A line naming an existing PATH adds to that object.
// Components are found by simple class name in every loaded assembly; each `| X` adds one (Transform is reused).
// Fields or properties are set by name; values: string (trimmed, `\n` is a new line; may not contain `|` or `;`),
// int, float, bool, enum by name, Vector3/Vector2 `x,y,z`, Color `r,g,b[,a]` (0..1).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Resources
    {
        static Dictionary<string, List<string>> index;
        static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();
        static readonly Dictionary<string, Type> types = new Dictionary<string, Type>();
        internal static void Clear() { index = null; cache.Clear(); }

        public static T Load<T>(string path) where T : Object => Load(path, typeof(T)) as T;
        public static Object Load(string path) => Load(path, typeof(Object));
        public static Object Load(string path, Type type)
        {
            if (index == null)
            {
                index = new Dictionary<string, List<string>>();
                if (Directory.Exists(EngineHost.ResourcesPath))
                    foreach (var f in Directory.GetFiles(EngineHost.ResourcesPath, "*", SearchOption.AllDirectories).OrderBy(f => f, StringComparer.Ordinal))
                    {
                        var rel = Path.GetRelativePath(EngineHost.ResourcesPath, f).Replace('\\', '/');
                        var key = rel.Substring(0, rel.Length - Path.GetExtension(rel).Length);
                        if (!index.TryGetValue(key, out var l)) index[key] = l = new List<string>();
                        l.Add(f);
                    }
            }
            if (path == null || !index.TryGetValue(path, out var files)) return null;
            foreach (var f in files)
            {
                if (!cache.TryGetValue(f, out var o)) cache[f] = o = Read(f);
                if (o != null && type.IsInstanceOfType(o)) return o;
            }
            return null;
        }

        static Object Read(string file)
        {
            var name = Path.GetFileNameWithoutExtension(file);
            switch (Path.GetExtension(file).ToLowerInvariant())
            {
                case ".view": return View(file, name);
                // Image files give an empty Texture2D with only a name, unlike Unity, which loads
                // the pixels.
                case ".png": case ".jpg": case ".jpeg": case ".tga": return new Texture2D { name = name };
                // Audio files give a clip with no sound data; Unity decodes the file.
                case ".wav": case ".mp3": case ".ogg": return new AudioClip { name = name };
                default: return new TextAsset(File.ReadAllText(file)) { name = name };
            }
        }

        internal static Type FindType(string name)
        {
            if (types.TryGetValue(name, out var t)) return t;
            foreach (var a in AppDomain.CurrentDomain.GetAssemblies())
            {
                Type[] ts;
                try { ts = a.GetTypes(); } catch (ReflectionTypeLoadException e) { ts = e.Types.Where(x => x != null).ToArray(); }
                t = ts.FirstOrDefault(x => x.Name == name && typeof(Component).IsAssignableFrom(x) && !x.IsAbstract);
                if (t != null) break;
            }
            if (t != null) types[name] = t;
            return t;
        }

        static GameObject View(string file, string name)
        {
            var root = new GameObject(false, name);
            int n = 0;
            foreach (var raw in File.ReadAllLines(file))
            {
                n++;
                var line = raw.Trim();
                if (line.Length == 0 || line[0] == '#') continue;
                try
                {
                    var parts = line.Split('|');
                    var head = parts[0].Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
                    var path = head[0]; bool off = path[0] == '!';
                    if (off) path = path.Substring(1);
                    var go = root;
                    if (path != ".")
                        foreach (var s in path.Split('/'))
                        {
                            var k = go.transform.Find(s);
                            if (k == null) { k = new GameObject(false, s).transform; k.p = go.transform; go.transform.kids.Add(k); }
                            go = k.go;
                        }
                    if (off) go.self = false;
                    foreach (var a in head.Skip(1))
                    {
                        var kv = a.Split('=', 2);
                        var v = (Vector3)Value(kv[1], typeof(Vector3));
                        if (kv[0] == "pos") go.transform.localPosition = v;
                        else if (kv[0] == "scale") go.transform.localScale = v;
                        else throw new FormatException("unknown " + kv[0]);
                    }
                    foreach (var part in parts.Skip(1))
                    {
                        var s = part.Trim(); int sp = s.IndexOf(' ');
                        var tn = sp < 0 ? s : s.Substring(0, sp);
                        var type = FindType(tn) ?? throw new FormatException("no component " + tn);
                        var c = type == typeof(Transform) ? go.transform : go.AddComponent(type);
                        if (sp < 0) continue;
                        foreach (var fv in s.Substring(sp + 1).Split(';'))
                        {
                            if (fv.Trim().Length == 0) continue;
                            var kv = fv.Split('=', 2);
                            var fn = kv[0].Trim(); var val = kv.Length > 1 ? kv[1].Trim() : "";
                            var m = Member(type, fn) ?? throw new FormatException("no member " + tn + "." + fn);
                            var mt = m is FieldInfo fi ? fi.FieldType : ((PropertyInfo)m).PropertyType;
                            Set(c, m, Value(val, mt));
                        }
                    }
                }
                catch (Exception e) { Debug.LogError(name + ".view line " + n + ": " + e.Message); }
            }
            return root;
        }

        static MemberInfo Member(Type t, string n)
        {
            const BindingFlags B = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
            for (; t != null; t = t.BaseType)
            {
                var f = t.GetField(n, B); if (f != null) return f;
                var p = t.GetProperty(n, B); if (p != null && p.CanWrite) return p;
            }
            return null;
        }
        static void Set(Component c, MemberInfo m, object v)
        {
            if (m is FieldInfo f) f.SetValue(c, v); else ((PropertyInfo)m).SetValue(c, v);
        }
        static float F(string s) => float.Parse(s.Trim(), CultureInfo.InvariantCulture);
        internal static object Value(string v, Type t)
        {
            if (t == typeof(string)) return v.Replace("\\n", "\n");
            if (t.IsEnum) return Enum.Parse(t, v, true);
            if (t == typeof(bool)) return bool.Parse(v);
            if (t.IsPrimitive) return Convert.ChangeType(v, t, CultureInfo.InvariantCulture);
            var p = v.Split(',');
            float G(int i) => i < p.Length ? F(p[i]) : 0;
            if (t == typeof(Vector3)) return new Vector3(G(0), G(1), G(2));
            if (t == typeof(Vector2)) return new Vector2(G(0), G(1));
            if (t == typeof(Color)) return new Color(G(0), G(1), G(2), p.Length > 3 ? G(3) : 1);
            throw new FormatException("can't set a " + t.Name);
        }
    }

    public class TextAsset : Object
    {
        public TextAsset() : this("") { }
        public TextAsset(string text) { this.text = text; }
        public string text { get; }
        /// <summary>
        /// Re-encodes the text as UTF-8, unlike Unity, which returns the file's raw bytes.
        /// </summary>
        public byte[] bytes => System.Text.Encoding.UTF8.GetBytes(text);
    }
    public class Texture : Object { }
    public class Texture2D : Texture { }
    /// <summary>
    /// Every clip reports one second, unlike Unity, where length is the clip's real duration.
    /// </summary>
    public class AudioClip : Object { public float length => 1; }

    // Nothing is heard: keeps the names of the clips played, in order.
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1, pitch = 1;
        public bool loop, mute;
        public List<string> played = new List<string>();
        float start = -1;
        public bool isPlaying => start >= 0 && clip != null && (loop || Time.realtimeSinceStartup < start + clip.length);
        public void Play() { if (clip != null) played.Add(clip.name); start = Time.realtimeSinceStartup; }
        public void Stop() => start = -1;
        public void PlayOneShot(AudioClip clip, float volumeScale = 1) { if (clip != null) played.Add(clip.name); }
    }

    public class Animator : Behaviour
    {
        public string state;
        /// <summary>
        /// Only records the state name; layer and normalizedTime are ignored and nothing animates,
        /// unlike Unity.
        /// </summary>
        public void Play(string stateName, int layer = -1, float normalizedTime = 0) => state = stateName;
    }

    public class Collider : Behaviour { }
    public class BoxCollider : Collider { public Vector3 size = Vector3.one; }
}
