// Stands in for the engine's player loop: frames, life-cycle messages, coroutines, cloning and destroying.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class EngineHost
    {
        internal static readonly List<GameObject> roots = new List<GameObject>();
        internal static readonly List<Component> all = new List<Component>();
        internal static readonly List<(Object o, float at)> destroys = new List<(Object, float)>();
        internal static readonly List<Coroutine> routines = new List<Coroutine>();
        internal static GameObject pending;
        internal static HashSet<string> pressed = new HashSet<string>(), pressNext = new HashSet<string>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static string res = Path.Combine(AppContext.BaseDirectory, "Resources");

        public static string ResourcesPath { get => res; set { res = value; Resources.Clear(); } }
        public static event Action<string> Log;
        public static IEnumerable<GameObject> Roots => roots.Where(g => !g.dead).ToArray();

        public static void SetDataPath(string dir)
        {
            Directory.CreateDirectory(dir);
            Application.persistentDataPath = Path.GetFullPath(dir);
            PlayerPrefs.Load();
        }
        public static void SetMouse(float x, float y, bool down) { Input.mousePosition = new Vector3(x, y, 0); Input.down = down; }
        public static void PressButton(string text) => pressNext.Add(text);
        public static void Run(float seconds) { for (int i = (int)Math.Round(seconds / 0.02); i > 0; i--) Step(); }

        public static void Step()
        {
            // Every frame is exactly 0.02 s of unscaled time, rather than the measured frame time
            // Unity uses.
            Time.unscaledDeltaTime = 0.02f;
            Time.deltaTime = 0.02f * Time.timeScale;
            Time.t += 0.02 * Time.timeScale; Time.real += 0.02; Time.frameCount++;
            all.RemoveAll(c => c.dead);
            var snap = all.ToArray();
            // A Start written as a coroutine is only invoked. Calling an iterator method runs none
            // of its body, so such a Start does nothing here, whereas Unity runs it as a
            // coroutine.
            foreach (var c in snap) if (Runs(c) && !c.started) { c.started = true; Send(c, "Start"); }
            foreach (var c in snap) if (Runs(c) && c.started) Send(c, "Update");
            foreach (var r in routines.ToArray())
            {
                if (r.done || r.owner.dead || !r.owner.go.activeInHierarchy) r.done = true;
                else if (r.frame != Time.frameCount && !Waiting(r)) Advance(r);
            }
            routines.RemoveAll(r => r.done);
            foreach (var c in snap) if (Runs(c) && c.started) Send(c, "LateUpdate");
            (pressed, pressNext) = (pressNext, pressed); pressNext.Clear();
            // Unity calls OnGUI several times a frame, once per GUI event. Here each running
            // behaviour gets one call per frame, and in that call GUILayout.Button is true for the
            // texts passed to PressButton since the previous Step.
            foreach (var c in snap) if (Runs(c) && c.started) Send(c, "OnGUI");
            pressed.Clear();
            var due = destroys.Where(d => d.at <= Time.time).ToArray();
            destroys.RemoveAll(d => d.at <= Time.time);
            foreach (var d in due) Kill(d.o);
            Input.prev = Input.down;
        }

        public static void Reset()
        {
            foreach (var g in roots.ToArray()) Kill(g);
            roots.Clear(); all.Clear(); destroys.Clear(); routines.Clear(); pressed.Clear(); pressNext.Clear();
            Time.t = Time.real = Time.deltaTime = Time.unscaledDeltaTime = 0;
            Time.frameCount = 0; Time.timeScale = 1;
            Input.down = Input.prev = false; Input.mousePosition = Vector3.zero;
            Random.InitState(1);
        }

        static bool Runs(Component c) => c is MonoBehaviour b && !c.dead && b.on && c.awoken && c.go.live && c.go.activeInHierarchy;

        internal static void Emit(string line) => Log?.Invoke(line);
        internal static void Report(Exception e)
        {
            if (e is TargetInvocationException t && t.InnerException != null) e = t.InnerException;
            var at = e.StackTrace?.Split('\n').FirstOrDefault()?.Trim();
            Emit("exception: " + e.GetType().Name + ": " + e.Message + (at != null ? " " + at : ""));
        }

        internal static MethodInfo Method(Type t, string name, bool anyArgs = false)
        {
            if (methods.TryGetValue((t, name + anyArgs), out var m)) return m;
            for (var x = t; m == null && x != null && x != typeof(MonoBehaviour); x = x.BaseType)
                m = x.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(i => i.Name == name && (anyArgs ? i.GetParameters().Length <= 1 : i.GetParameters().Length == 0));
            return methods[(t, name + anyArgs)] = m;
        }
        internal static void Send(Component c, string msg)
        {
            if (c is not MonoBehaviour) return;
            var m = Method(c.GetType(), msg);
            if (m == null) return;
            try { m.Invoke(c, null); } catch (Exception e) { Report(e); }
        }
        internal static void Wake(Component c)
        {
            if (c.awoken) return;
            c.awoken = true; Send(c, "Awake");
            if (c is Behaviour b && b.on && !c.dead && c.go.activeInHierarchy) Send(c, "OnEnable");
        }
        internal static void Activate(GameObject g, bool on)
        {
            foreach (var c in g.comps.ToArray())
            {
                if (on) { if (!c.awoken) Wake(c); else if (c is Behaviour b && b.on) Send(c, "OnEnable"); }
                else if (c.awoken && c is Behaviour b && b.on) Send(c, "OnDisable");
            }
            foreach (var k in g.transform.kids.ToArray()) if (k.go.self) Activate(k.go, on);
        }
        internal static void SetLive(GameObject g, bool live)
        {
            void Mark(GameObject x)
            {
                x.live = live;
                if (live) all.AddRange(x.comps); else all.RemoveAll(c => c.go == x);
                foreach (var k in x.transform.kids) Mark(k.go);
            }
            Mark(g);
            if (g.transform.p == null) { if (live) roots.Add(g); else roots.Remove(g); }
            if (live && g.activeInHierarchy) Activate(g, true);
        }

        internal static void Kill(Object o)
        {
            if (o.dead) return;
            if (o is GameObject g)
            {
                bool act = g.live && g.activeInHierarchy;
                void Down(GameObject x, bool a)
                {
                    foreach (var c in x.comps.ToArray()) Drop(c, a);
                    foreach (var k in x.transform.kids.ToArray()) Down(k.go, a && k.go.self);
                    x.dead = true;
                }
                Down(g, act);
                if (g.transform.p != null) g.transform.p.kids.Remove(g.transform); else roots.Remove(g);
            }
            else if (o is Transform) Debug.LogError("Can't destroy Transform component of '" + o.name + "'");
            else if (o is Component c) { Drop(c, c.go.live && c.go.activeInHierarchy); c.go.comps.Remove(c); }
            else o.dead = true;
        }
        static void Drop(Component c, bool active)
        {
            if (c.go.live && c.awoken)
            {
                if (active && c is Behaviour b && b.on) Send(c, "OnDisable");
                Send(c, "OnDestroy");
            }
            c.dead = true;
        }

        internal static Object Clone(Object o, Transform parent, bool world)
        {
            if ((object)o == null) throw new ArgumentException("The Object you want to instantiate is null.");
            if (o is Component oc) { var gc = (GameObject)Clone(oc.go, parent, world); return gc.comps[oc.go.comps.IndexOf(oc)]; }
            if (o is not GameObject src) { var a = o.Copy(); a.dead = false; return a; }
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            var list = new List<Component>();
            var g = Copy(src, map, list);
            g.name = src.name + "(Clone)";
            foreach (var c in list) Remap(c, map);
            if (parent != null) { g.transform.p = parent; parent.kids.Add(g.transform); }
            else if (world) { g.transform.localPosition = src.transform.position; g.transform.localRotation = src.transform.rotation; }
            SetLive(g, parent == null || parent.go.live);
            return g;
        }
        static GameObject Copy(GameObject s, Dictionary<object, object> map, List<Component> list)
        {
            var g = new GameObject(false, s.name) { self = s.self };
            var t = g.transform; var st = s.transform;
            map[s] = g; map[st] = t;
            t.localPosition = st.localPosition; t.localRotation = st.localRotation; t.localScale = st.localScale;
            foreach (var c in s.comps)
            {
                if (c is Transform) continue;
                var n = (Component)c.Copy();
                n.go = g; n.awoken = n.started = false;
                g.comps.Add(n); map[c] = n; list.Add(n);
            }
            foreach (var k in st.kids) { var kg = Copy(k.go, map, list); kg.transform.p = t; t.kids.Add(kg.transform); }
            return g;
        }
        static object Re(object v, Dictionary<object, object> map) => v != null && map.TryGetValue(v, out var n) ? n : v;
        static void Remap(Component c, Dictionary<object, object> map)
        {
            for (var t = c.GetType(); t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    var v = f.GetValue(c);
                    if (v == null) continue;
                    if (v is Delegate) v = null;
                    else if (map.ContainsKey(v)) v = map[v];
                    else if (v is AnimationCurve ac) v = new AnimationCurve(ac.keys);
                    else if (v is Array arr) { var a = (Array)arr.Clone(); for (int i = 0; i < a.Length; i++) a.SetValue(Re(a.GetValue(i), map), i); v = a; }
                    else if (v is IList l && v.GetType().IsGenericType && v.GetType().GetGenericTypeDefinition() == typeof(List<>))
                    {
                        var n = (IList)Activator.CreateInstance(v.GetType());
                        foreach (var e in l) n.Add(Re(e, map));
                        v = n;
                    }
                    else continue;
                    f.SetValue(c, v);
                }
        }

        internal static Coroutine StartRoutine(MonoBehaviour owner, IEnumerator it, string name)
        {
            if (it == null) return null;
            var r = new Coroutine { owner = owner, it = it, name = name };
            routines.Add(r);
            Advance(r);
            return r;
        }
        static void Advance(Coroutine r)
        {
            try
            {
                r.frame = Time.frameCount;
                if (!r.it.MoveNext()) { r.done = true; return; }
                r.wait = r.it.Current;
                if (r.wait is WaitForSeconds w) r.until = Time.time + w.s;
                else if (r.wait is IEnumerator e && r.wait is not CustomYieldInstruction) r.wait = StartRoutine(r.owner, e, null);
            }
            catch (Exception e) { Report(e); r.done = true; }
        }
        static bool Waiting(Coroutine r) => r.wait switch
        {
            CustomYieldInstruction y => y.keepWaiting,
            WaitForSeconds _ => Time.time < r.until,
            Coroutine k => !k.done,
            _ => false
        };
    }
}
