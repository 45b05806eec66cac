/*
 * Runs the game's scripts from a command script on standard input. Main sets culture, language,
 * logging and prefs, loads the first scene, then hands each line to Run. Run dispatches on the
 * first word; objects are found through FindAll, and send and set reach methods, properties and
 * fields by reflection through Send, Set and Convert. A failing line is reported and the next one
 * still runs. Newly opened URLs and the quit flag are checked after each line, and prefs are saved
 * once input ends or the game quits.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Threading;
using EngineHost;
using UnityEngine;
using UnityEngine.UI;

// Unity's part for the game's scripts: loads a scene, runs frames and takes typed commands from
// standard input, one a line; prints what the screen would show. Debug.Log lines print as they come.
public static class Program
{
    /// <summary>
    /// Remote players made by join and room, keyed by the name given in the command, so leave
    /// removes the same player; leave with an unknown name throws, and only that line fails.
    /// </summary>
    static readonly Dictionary<string, PhotonPlayer> remotePlayers = new Dictionary<string, PhotonPlayer>();
    /// <summary>
    /// How many entries of Host.OpenedUrls are already printed, so each opened URL prints once.
    /// </summary>
    static int urlsShown;

    public static void Main(string[] args)
    {
        // Only the default culture changes, not the UI culture, so the language check below still
        // reads the machine's UI language.
        CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
        Host.Reset();
        Application.systemLanguage = CultureInfo.CurrentUICulture.TwoLetterISOLanguageName == "ru" ? SystemLanguage.Russian : SystemLanguage.English;
        Scenes.RegisterAll();
        Host.OnLog = Console.WriteLine;
        Host.OnError = Console.Error.WriteLine;
        Host.UsePrefsFile("PlayerPrefs.txt");
        Host.LoadScene(args.Length > 0 ? args[0] : "Garage");
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            // Blank lines and comment lines are skipped; a '#' counts only in the first column,
            // since the check runs on the untrimmed line.
            if (line.Trim().Length == 0 || line.StartsWith("#")) continue;
            // A failing command prints only its innermost exception's message, which unwraps the
            // TargetInvocationException that the reflective calls in Send and Set raise, and the
            // loop goes on.
            try { Run(line.Trim()); }
            catch (Exception e) { Console.Error.WriteLine(e.GetBaseException().Message); }
            foreach (string url in Host.OpenedUrls.Skip(urlsShown)) Console.WriteLine("opened URL " + url);
            urlsShown = Host.OpenedUrls.Count;
            if (Host.QuitCalled) break;
        }
        PlayerPrefs.Save();
    }

    public static void Run(string line)
    {
        // Splitting is on single spaces, so two spaces in a row give an empty word; rest is the
        // line after the first word and one space: "axis Horizontal 0.5" gives rest "Horizontal
        // 0.5".
        string[] w = line.Split(' ');
        string rest = w.Length > 1 ? line.Substring(w[0].Length + 1) : "";
        switch (w[0])
        {
            case "load": Host.LoadScene(rest); break;
            case "frames": Host.Frames(int.Parse(rest)); break;
            // Words from the fourth on join into one argument; with none, a method without
            // parameters is chosen.
            case "send": Send(Find(w[1]), w[2], w.Length > 3 ? string.Join(" ", w.Skip(3)) : null); break;
            case "key": Host.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), rest, true)); Host.Frames(1); break;
            // The axis name is everything before the last space, so names with spaces work; the
            // value is the last word: "Horizontal 0.5" sets Horizontal to 0.5.
            case "axis": Host.SetAxis(rest.Substring(0, rest.LastIndexOf(' ')), float.Parse(w[w.Length - 1], CultureInfo.InvariantCulture)); break;
            case "touch":
                // Touches the centre of the object's GUITexture rectangle: an inset of (0, 10,
                // 100, 100) gives the point (50, 60).
                Rect r = Find(rest).GetComponent<GUITexture>().pixelInset;
                Host.Touch(new Vector2(r.x + r.width / 2, r.y + r.height / 2));
                break;
            case "release": Host.Release(); break;
            case "tilt": Host.Tilt(float.Parse(rest, CultureInfo.InvariantCulture)); break;
            case "type": Find(w[1]).GetComponent<InputField>().text = string.Join(" ", w.Skip(2)); break;
            case "press":
                // Of all objects matching the path, the first active in the hierarchy is pressed,
                // so hidden menus with a button of the same name are passed over; its onClick
                // listeners run at once, with no frame.
                GameObject button = FindAll(rest).FirstOrDefault(g => g.activeInHierarchy);
                if (button == null) throw new ArgumentException(rest + " is not on the screen");
                button.GetComponent<Button>().onClick.Invoke();
                break;
            case "click": Host.Click(rest); Host.Frames(1); break;
            case "set": Set(Find(w[1]).GetComponent(w[2]), w[3], string.Join(" ", w.Skip(4))); break;
            case "show": foreach (GameObject go in FindAll(rest)) Show(go); break;
            case "scene": Console.WriteLine(Application.loadedLevelName); break;
            case "join": remotePlayers[rest] = PhotonNetwork.HostAddRemotePlayer(rest); break;
            case "leave": PhotonNetwork.HostRemoveRemotePlayer(remotePlayers[rest]); remotePlayers.Remove(rest); break;
            case "room": remotePlayers[w[3]] = PhotonNetwork.HostCreateRemoteRoom(w[1], int.Parse(w[2]), w[3]); break;
            case "unreachable": PhotonNetwork.HostServerUnreachable = true; break;
            case "lanleave": Network.HostRemotePlayerLeft(int.Parse(rest)); break;
            case "platform": Application.platform = (RuntimePlatform)Enum.Parse(typeof(RuntimePlatform), rest, true); break;
            case "wait": Thread.Sleep(int.Parse(rest)); break;
            case "prefs":
                Console.WriteLine(rest + ": int " + PlayerPrefs.GetInt(rest) + ", float " + PlayerPrefs.GetFloat(rest) + ", string '" + PlayerPrefs.GetString(rest) + "'");
                break;
            case "gui": foreach (string d in Host.Drawn) Console.WriteLine(d); break;
            default: Console.Error.WriteLine("unknown command: " + w[0]); break;
        }
    }

    static GameObject Find(string name) { return FindAll(name)[0]; }

    // Every scene object of that name, or with a path "Parent/Child", every such child of an object named Parent.
    static GameObject[] FindAll(string path)
    {
        // Only the first slash splits: "A/B/C" finds objects named A, then transform.Find looks up
        // the path "B/C" under each; those without it drop out.
        string[] p = path.Split('/', 2);
        GameObject[] found = Host.SceneObjects.Where(g => g.name == p[0]).Select(g => p.Length == 1 ? g : g.transform.Find(p[1])?.gameObject).Where(g => g != null).ToArray();
        if (found.Length == 0) throw new ArgumentException("no object named " + path);
        return found;
    }

    // Calls a public method as a UI event would, converting the argument to the parameter's type.
    public static void Send(GameObject go, string method, string arg)
    {
        // Components are searched in their order on the object, and only the first method with the
        // right name and parameter count (one with an argument, else none) is called, public or
        // not.
        foreach (MonoBehaviour mb in go.GetComponents<MonoBehaviour>())
        {
            MethodInfo m = mb.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                .FirstOrDefault(x => x.Name == method && x.GetParameters().Length == (arg == null ? 0 : 1));
            if (m == null) continue;
            object[] a = arg == null ? null : new[] { Convert(arg, m.GetParameters()[0].ParameterType) };
            object result = m.Invoke(mb, a);
            // A method returning IEnumerator is run as a coroutine, so its steps happen over later
            // frames.
            if (result is IEnumerator e) mb.StartCoroutine(e);
            return;
        }
        throw new ArgumentException(go.name + " has no method " + method);
    }

    /// <summary>
    /// Vectors come as comma-separated numbers, "1,2,3" or "1,2"; a Sprite is a new 1x1 sprite
    /// whose texture carries the given name; enums parse case-insensitively; anything else goes
    /// through ChangeType with the invariant culture, so "0.5" becomes a float and "true" a bool.
    /// </summary>
    static object Convert(string value, Type type)
    {
        float[] f = type == typeof(Vector3) || type == typeof(Vector2) ? value.Split(',').Select(s => float.Parse(s, CultureInfo.InvariantCulture)).ToArray() : null;
        if (type == typeof(Vector3)) return new Vector3(f[0], f[1], f[2]);
        if (type == typeof(Vector2)) return new Vector2(f[0], f[1]);
        if (type == typeof(Sprite)) return Sprite.Create(new Texture2D(1, 1) { name = value }, new Rect(0, 0, 1, 1), new Vector2(0.5f, 0.5f));
        if (type.IsEnum) return Enum.Parse(type, value, true);
        return System.Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// A public property of that name wins over a field; with neither, f is null and the call
    /// throws.
    /// </summary>
    static void Set(Component c, string member, string value)
    {
        Type t = c.GetType();
        PropertyInfo p = t.GetProperty(member);
        if (p != null) p.SetValue(c, Convert(value, p.PropertyType));
        else { FieldInfo f = t.GetField(member); f.SetValue(c, Convert(value, f.FieldType)); }
    }

    /// <summary>
    /// Prints one line for the object, then one per component other than Transform: its public
    /// instance fields plus any of a fixed set of common properties its type has, keeping only
    /// simple values. Unity objects print by name and string lists in brackets; other values, such
    /// as arrays of objects, are left out, and a component with none prints only its type name.
    /// </summary>
    static void Show(GameObject go)
    {
        Console.WriteLine(go.name + (go.activeInHierarchy ? " active" : " inactive") + " at " + go.transform.position + " rotation " + go.transform.eulerAngles);
        foreach (Component c in go.GetComponents<Component>())
        {
            if (c.GetType() == typeof(Transform)) continue;
            string values = string.Join(", ", c.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public)
                .Select(f => new { f.Name, V = f.GetValue(c) })
                .Concat(new[] { "text", "enabled", "isOn", "value", "isPlaying", "velocity", "motorTorque", "brakeTorque", "steerAngle", "isKinematic", "sizeDelta", "sprite", "clip" }
                    .Select(n => c.GetType().GetProperty(n)).Where(p => p != null).Select(p => new { p.Name, V = p.GetValue(c) }))
                .Where(x => x.V == null || x.V is string || x.V.GetType().IsPrimitive || x.V is Vector3 || x.V is Vector2 || x.V is Color || x.V.GetType().IsEnum
                    || x.V is UnityEngine.Object || x.V is IEnumerable<string>)
                .Select(x => x.Name + "=" + (x.V is UnityEngine.Object o ? o.name : x.V is IEnumerable<string> l ? "[" + string.Join(", ", l) + "]" : x.V)));
            Console.WriteLine("  " + c.GetType().Name + (values.Length > 0 ? ": " + values : ""));
        }
    }
}
