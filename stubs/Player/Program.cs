// Stands in for the engine's player: makes AppMain with GameStartLogic and runs frames driven by commands on standard input.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using UnityEngine;

static class Program
{
    static string F(float v) => v.ToString("0.##", CultureInfo.InvariantCulture);
    static string V(Vector3 v) => "(" + F(v.x) + "," + F(v.y) + "," + F(v.z) + ")";
    static string Esc(string s) => (s ?? "").Replace("\r", "").Replace("\n", "\\n");

    static void Main(string[] args)
    {
        int i = Array.IndexOf(args, "--data");
        EngineHost.SetDataPath(i >= 0 && i + 1 < args.Length ? args[i + 1] : Path.Combine(Directory.GetCurrentDirectory(), "data"));
        EngineHost.Log += s => Console.WriteLine("log: " + Esc(s));
        new GameObject("AppMain").AddComponent<GameStartLogic>();
        Vector3 mouse = Vector3.zero;
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            line = line.Trim();
            if (line.Length == 0 || line[0] == '#') continue;
            Console.WriteLine("> " + line);
            var p = line.Split(' ', 2);
            string arg = p.Length > 1 ? p[1].Trim() : "";
            try
            {
                switch (p[0])
                {
                    case "wait": EngineHost.Run(float.Parse(arg, CultureInfo.InvariantCulture)); break;
                    case "click":
                        var go = Find(arg);
                        if (go == null) break;
                        var l = go.GetComponent<UIEventListener>();
                        var b = go.GetComponent<UIButton>();
                        var cover = Cover(go);
                        if (cover != null) Console.WriteLine("error: covered by " + cover.name);
                        else if (l == null || l.onClick == null) Console.WriteLine("error: no click on " + arg);
                        else if (b != null && !b.isEnabled) Console.WriteLine("error: button disabled: " + arg);
                        else { l.onClick(go); EngineHost.Step(); }
                        break;
                    case "press":
                        var xy = arg.Split(' ', StringSplitOptions.RemoveEmptyEntries).Select(s => float.Parse(s, CultureInfo.InvariantCulture)).ToArray();
                        mouse = new Vector3(xy[0], xy[1], 0);
                        EngineHost.SetMouse(mouse.x, mouse.y, true); break;
                    case "release": EngineHost.SetMouse(mouse.x, mouse.y, false); break;
                    case "show":
                        if (arg.Length == 0) foreach (var r in EngineHost.Roots) { if (r.activeSelf) Show(r.transform, 0); }
                        else { var s = Find(arg); if (s != null) Show(s.transform, 0); }
                        break;
                    default: Console.WriteLine("error: unknown command " + p[0]); break;
                }
            }
            catch (Exception e) { Console.WriteLine("error: " + e.GetType().Name + ": " + e.Message); }
        }
    }

    // The active object at PATH: a root object's name, then Transform.Find of the rest.
    static GameObject Find(string path)
    {
        var p = path.Split('/', 2);
        var roots = EngineHost.Roots.Where(r => r.name == p[0]).ToList();
        var root = roots.FirstOrDefault(r => r.activeSelf) ?? roots.FirstOrDefault();
        var t = root == null ? null : p.Length > 1 ? root.transform.Find(p[1]) : root.transform;
        if (t == null) Console.WriteLine("error: no object " + path);
        else if (!t.gameObject.activeInHierarchy) Console.WriteLine("error: inactive object " + path);
        else return t.gameObject;
        return null;
    }

    // The topmost active BoxCollider drawn after GO, on neither it nor an ancestor, whose box holds GO's position:
    // on the engine's UI a touch goes to that object instead.
    static GameObject Cover(GameObject go)
    {
        var all = EngineHost.Roots.Where(r => r.activeSelf).SelectMany(r => Walk(r.transform)).ToList();
        Vector3 p = go.transform.position;
        return all.Skip(all.IndexOf(go.transform) + 1).Where(t => !go.transform.IsChildOf(t)).Select(t => t.GetComponent<BoxCollider>())
            .LastOrDefault(c => c != null && Math.Abs(p.x - c.transform.position.x) * 2 < c.size.x && Math.Abs(p.y - c.transform.position.y) * 2 < c.size.y)?.gameObject;
    }

    static IEnumerable<Transform> Walk(Transform t) => new[] { t }.Concat(t.Cast<Transform>().Where(k => k.gameObject.activeSelf).SelectMany(Walk));

    // One line an active object: indent, name, local position, then what its components show.
    static void Show(Transform t, int depth)
    {
        var b = new StringBuilder(new string(' ', depth * 2)).Append(t.name).Append(' ').Append(V(t.localPosition));
        if (t.localScale != Vector3.one) b.Append(" scale=").Append(V(t.localScale));
        if (t.localRotation != Quaternion.identity) b.Append(" rot=").Append(V(t.localEulerAngles));
        foreach (var c in t.GetComponents<Component>())
        {
            if (c is UILabel l)
            {
                b.Append(" text=\"").Append(Esc(l.text)).Append('"');
                if (l.color.r < 1 || l.color.g < 1 || l.color.b < 1) b.Append(" color=").Append(F(l.color.r)).Append(',').Append(F(l.color.g)).Append(',').Append(F(l.color.b));
            }
            else if (c is UISprite s) b.Append(" sprite=").Append(s.spriteName).Append(s.fillAmount < 1 ? " fill=" + F(s.fillAmount) : "");
            else if (c is UITexture x) b.Append(" texture=").Append(x.mainTexture != null ? x.mainTexture.name : "-").Append(x.fillAmount < 1 ? " fill=" + F(x.fillAmount) : "");
            else if (c is UISlider sl) b.Append(" value=").Append(F(sl.value));
            else if (c is UIInput a) b.Append(" input=\"").Append(Esc(a.value)).Append('"');
            else if (c is AudioSource au) b.Append(" audio=[").Append(au.played.Count > 20 ? "+" + (au.played.Count - 20) + "," : "").Append(string.Join(",", au.played.TakeLast(20))).Append(au.mute ? "] mute" : "]").Append(au.isPlaying ? " playing" : "");
            else if (c is Animator an) b.Append(" anim=").Append(an.state);
            if (c is UIRect r && r.alpha < 1) b.Append(" alpha=").Append(F(r.alpha));
            if (c is UIWidget w && !w.enabled) b.Append(" off");
            if (c is UIButton bt && !bt.isEnabled) b.Append(" disabled");
        }
        Console.WriteLine(b);
        foreach (Transform k in t) if (k.gameObject.activeSelf) Show(k, depth + 1);
    }
}
