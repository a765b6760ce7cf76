// Stands in for the engine's Transform: the object tree, local and parent-relative position, rotation and scale.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component, IEnumerable
    {
        internal Transform p;
        internal readonly List<Transform> kids = new List<Transform>();
        internal Transform() { }
        public Vector3 localPosition { get; set; }
        public Quaternion localRotation { get; set; } = Quaternion.identity;
        public Vector3 localScale { get; set; } = Vector3.one;
        public Transform parent { get => p; set => SetParent(value, true); }
        public int childCount => kids.Count;
        public IEnumerator GetEnumerator() => kids.ToArray().GetEnumerator();
        public bool IsChildOf(Transform t) { for (var x = this; x != null; x = x.p) if (x == t) return true; return false; }
        public Vector3 lossyScale => p == null ? localScale : Vector3.Scale(p.lossyScale, localScale);
        public Vector3 position
        {
            get => p == null ? localPosition : p.TransformPoint(localPosition);
            set => localPosition = p == null ? value : p.InverseTransformPoint(value);
        }
        public Quaternion rotation
        {
            get => p == null ? localRotation : p.rotation * localRotation;
            set => localRotation = p == null ? value : Quaternion.Inverse(p.rotation) * value;
        }
        public Vector3 localEulerAngles { get => localRotation.eulerAngles; set => localRotation = Quaternion.Euler(value); }
        /// <summary>
        /// Scales each axis by lossyScale and then rotates, so under a rotated parent with
        /// non-uniform scale this can differ from Unity, which uses the full transform matrix.
        /// </summary>
        public Vector3 TransformPoint(Vector3 v) => position + rotation * Vector3.Scale(lossyScale, v);
        public Vector3 InverseTransformPoint(Vector3 v) => Div(Quaternion.Inverse(rotation) * (v - position), lossyScale);
        static Vector3 Div(Vector3 a, Vector3 s) => new Vector3(s.x == 0 ? 0 : a.x / s.x, s.y == 0 ? 0 : a.y / s.y, s.z == 0 ? 0 : a.z / s.z);

        public void SetParent(Transform t) => SetParent(t, true);
        public void SetParent(Transform t, bool worldPositionStays)
        {
            if (t == this || (t != null && t.IsChildOf(this))) return;
            Vector3 wp = position, ws = lossyScale; var wr = rotation;
            bool was = go.activeInHierarchy;
            if (p != null) p.kids.Remove(this); else EngineHost.roots.Remove(go);
            p = t;
            if (t != null) t.kids.Add(this); else if (go.live) EngineHost.roots.Add(go);
            if (worldPositionStays) { position = wp; rotation = wr; localScale = t == null ? ws : Div(ws, t.lossyScale); }
            if (t != null && t.go.live != go.live) EngineHost.SetLive(go, t.go.live);
            else if (go.live && was != go.activeInHierarchy) EngineHost.Activate(go, !was);
        }

        public Transform Find(string path)
        {
            var t = this;
            foreach (var s in path.Split('/'))
            {
                var n = t.kids.Find(k => k.go.name == s);
                if (n == null) return null;
                t = n;
            }
            return t;
        }
    }
}
