// Stands in for the engine's object model: Object, GameObject, Component, Transform, Behaviour, MonoBehaviour.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        internal bool dead;
        string _name;
        public virtual string name { get => _name; set => _name = value; }
        public int GetInstanceID() => System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this);
        public static bool operator ==(Object a, Object b)
        {
            bool an = (object)a == null || a.dead, bn = (object)b == null || b.dead;
            return an || bn ? an && bn : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => o != null;
        public override bool Equals(object o) => o is Object b ? this == b : o == null && dead;
        public override int GetHashCode() => GetInstanceID();
        /// <summary>
        /// Gives only the name, unlike Unity, which appends the type in parentheses, as "Cube
        /// (UnityEngine.GameObject)".
        /// </summary>
        public override string ToString() => name;
        internal Object Copy() => (Object)MemberwiseClone();
        public static Object Instantiate(Object original) => EngineHost.Clone(original, null, true);
        public static Object Instantiate(Object original, Transform parent) => EngineHost.Clone(original, parent, false);
        public static T Instantiate<T>(T original) where T : Object => (T)EngineHost.Clone(original, null, true);
        public static T Instantiate<T>(T original, Transform parent) where T : Object => (T)EngineHost.Clone(original, parent, false);
        public static void Destroy(Object obj, float t = 0) { if ((object)obj != null) EngineHost.destroys.Add((obj, Time.time + t)); }
        /// <summary>
        /// Does nothing in this stub; in Unity the object survives scene loads.
        /// </summary>
        public static void DontDestroyOnLoad(Object obj) { }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> comps = new List<Component>();
        internal bool self = true, live;
        public Transform transform { get; }
        public GameObject() : this("New Game Object") { }
        public GameObject(string name, params Type[] components) : this(true, name) { foreach (var t in components) AddComponent(t); }
        internal GameObject(bool live, string name)
        {
            this.name = name; this.live = live;
            EngineHost.pending = this; transform = new Transform(); comps.Add(transform);
            if (live) EngineHost.roots.Add(this);
        }
        public GameObject gameObject => this;
        public bool activeSelf => self;
        public bool activeInHierarchy => self && (transform.p == null || transform.p.go.activeInHierarchy);
        public void SetActive(bool value)
        {
            if (self == value) return;
            bool was = activeInHierarchy; self = value;
            if (live && was != activeInHierarchy) EngineHost.Activate(this, value);
        }
        public T GetComponent<T>() { foreach (var c in comps) if (c is T t) return t; return default; }
        public Component GetComponent(Type type) { foreach (var c in comps) if (type.IsInstanceOfType(c)) return c; return null; }
        public T[] GetComponents<T>() { var l = new List<T>(); foreach (var c in comps) if (c is T t) l.Add(t); return l.ToArray(); }
        public T GetComponentInChildren<T>(bool includeInactive = false) { var a = GetComponentsInChildren<T>(includeInactive); return a.Length > 0 ? a[0] : default; }
        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            var l = new List<T>();
            if (includeInactive || activeInHierarchy) Collect(l, includeInactive);
            return l.ToArray();
        }
        void Collect<T>(List<T> l, bool inc)
        {
            foreach (var c in comps) if (c is T t) l.Add(t);
            foreach (var k in transform.kids) if (inc || k.go.self) k.go.Collect(l, inc);
        }
        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public Component AddComponent(Type type)
        {
            EngineHost.pending = this;
            var c = (Component)Activator.CreateInstance(type, true);
            c.go = this; comps.Add(c);
            if (live) { EngineHost.all.Add(c); if (activeInHierarchy) EngineHost.Wake(c); }
            return c;
        }
        public static GameObject Find(string name)
        {
            foreach (var r in EngineHost.roots.ToArray())
            {
                if (!r.self) continue;
                if (name.Contains('/')) { var p = name.TrimStart('/').Split('/', 2); if (r.name == p[0]) { var t = r.transform.Find(p[1]); if (t != null && t.go.activeInHierarchy) return t.go; } continue; }
                var f = Search(r.transform, name); if (f != null) return f;
            }
            return null;
        }
        static GameObject Search(Transform t, string name)
        {
            if (!t.go.self) return null;
            if (t.go.name == name) return t.go;
            foreach (var k in t.kids) { var f = Search(k, name); if (f != null) return f; }
            return null;
        }
    }

    public class Component : Object
    {
        internal GameObject go;
        internal bool awoken, started;
        protected Component() { go = EngineHost.pending; }
        public virtual GameObject gameObject => go;
        public virtual Transform transform => go?.transform;
        public override string name { get => go?.name; set => go.name = value; }
        public T GetComponent<T>() => go.GetComponent<T>();
        public Component GetComponent(Type type) => go.GetComponent(type);
        public T[] GetComponents<T>() => go.GetComponents<T>();
        public T GetComponentInChildren<T>(bool includeInactive = false) => go.GetComponentInChildren<T>(includeInactive);
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => go.GetComponentsInChildren<T>(includeInactive);
    }

    public class Behaviour : Component
    {
        internal bool on = true;
        public virtual bool enabled
        {
            get => on;
            set
            {
                if (on == value) return;
                on = value;
                if (awoken && go.live && go.activeInHierarchy) EngineHost.Send(this, value ? "OnEnable" : "OnDisable");
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(string methodName) => StartCoroutine(methodName, null);
        public Coroutine StartCoroutine(string methodName, object value)
        {
            var m = EngineHost.Method(GetType(), methodName, true);
            if (m == null) { Debug.LogError("Coroutine '" + methodName + "' couldn't be started!"); return null; }
            try { return EngineHost.StartRoutine(this, (IEnumerator)m.Invoke(this, m.GetParameters().Length == 1 ? new[] { value } : null), methodName); }
            catch (Exception e) { EngineHost.Report(e); return null; }
        }
        public Coroutine StartCoroutine(IEnumerator routine) => EngineHost.StartRoutine(this, routine, null);
        public void StopCoroutine(string methodName) { foreach (var c in EngineHost.routines) if (c.owner == this && c.name == methodName) c.done = true; }
        public void StopCoroutine(IEnumerator routine) { foreach (var c in EngineHost.routines) if (c.it == routine) c.done = true; }
        public void StopCoroutine(Coroutine routine) { if (routine != null) routine.done = true; }
    }

    public class YieldInstruction { }
    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner; internal string name; internal IEnumerator it; internal object wait; internal float until; internal int frame; internal bool done;
    }
    public sealed class WaitForSeconds : YieldInstruction { internal float s; public WaitForSeconds(float seconds) { s = seconds; } }
    /// <summary>
    /// Always reports finished with progress 1, unlike Unity, where both track the running
    /// operation.
    /// </summary>
    public class AsyncOperation : YieldInstruction { public bool isDone => true; public float progress => 1; }
    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current => null;
        public bool MoveNext() => keepWaiting;
        public void Reset() { }
    }
    public sealed class WaitUntil : CustomYieldInstruction { readonly Func<bool> p; public WaitUntil(Func<bool> predicate) { p = predicate; } public override bool keepWaiting => !p(); }
}
