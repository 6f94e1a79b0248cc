// The host's input and output: each command line drives the engine stand-in as a player or the
// scene's wiring would (see README for the list).
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class Commands
{
    readonly TextWriter output;
    /// <summary>
    /// GameType and ShowScreen look game types up in the assembly that holds Storage before trying
    /// the engine's.
    /// </summary>
    static readonly Assembly game = typeof(Storage).Assembly;
    /// <summary>
    /// Every number is parsed and printed with the invariant culture, so "0.5" reads the same on
    /// any machine.
    /// </summary>
    static readonly CultureInfo inv = CultureInfo.InvariantCulture;

    public Commands(TextWriter output)
    {
        this.output = output;
    }

    /// <summary>
    /// Text after a # is dropped first. A null separator splits on any whitespace, and empty
    /// entries are removed, so a blank or comment-only line does nothing.
    /// </summary>
    public void Run(string line)
    {
        int hash = line.IndexOf('#');
        if (hash >= 0) line = line.Substring(0, hash);
        string[] w = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
        if (w.Length == 0) return;
        try
        {
            Execute(w);
        }
        catch (Exception e)
        {
            // Any failure is printed on one line beginning with "!" and the next command still
            // runs. InnerException unwraps the wrapper that MethodInfo.Invoke throws, so the
            // game's own message shows, followed by only its first stack frame.
            output.WriteLine("! " + line.Trim() + ": " + (e.InnerException ?? e).Message + " " + ((e.InnerException ?? e).StackTrace ?? "").Split('\n')[0].Trim());
        }
    }

    /// <summary>
    /// A command with too few words indexes past w and throws, and Run reports it.
    /// </summary>
    void Execute(string[] w)
    {
        switch (w[0])
        {
            case "frames": EngineHost.Run(int.Parse(w[1])); break;
            case "seconds": EngineHost.Seconds(float.Parse(w[1], inv)); break;
            case "call": Call(w[1], w.Skip(2).ToArray()); break;
            // Only click and set advance a frame afterwards, so their listeners have run before
            // the next command. Hold, release and drag leave the frame to a later command.
            case "click": PointerHost.Click(Find(w[1])); EngineHost.Frame(); break;
            case "hold": PointerHost.Down(Find(w[1])); break;
            case "release": PointerHost.Up(Find(w[1])); break;
            case "drag": PointerHost.Drag(Find(w[1]), new Vector2(F(w[2]), F(w[3]))); break;
            case "set": Set(Find(w[1]), string.Join(" ", w.Skip(2))); EngineHost.Frame(); break;
            case "key": Input.SetKey((KeyCode)Enum.Parse(typeof(KeyCode), w[1]), w[2] == "down"); break;
            case "axis": Input.SetAxis(w[1], F(w[2])); break;
            // Only x comes from the command: y is always 0 and z always -1.
            case "tilt": Input.SetAcceleration(new Vector3(F(w[1]), 0, -1)); break;
            case "touch":
                var phase = (TouchPhase)Enum.Parse(typeof(TouchPhase), w[3]);
                // An Ended or Canceled phase empties the touch list instead of reporting one last
                // touch in that phase.
                Input.SetTouches(phase == TouchPhase.Ended || phase == TouchPhase.Canceled
                    ? new Touch[0] : new[] { new Touch { position = new Vector2(F(w[1]), F(w[2])), phase = phase } });
                break;
            case "get": output.WriteLine(w[1] + " = " + Show(Get(w[1]))); break;
            case "show": ShowScreen(); break;
            case "prefs": foreach (var kv in PlayerPrefs.All()) output.WriteLine(kv.Key + " = " + kv.Value); break;
            default: output.WriteLine("! unknown command " + w[0]); break;
        }
    }

    static float F(string s) => float.Parse(s, inv);

    static GameObject Find(string name)
    {
        // When several active objects share a name, the last one in ActiveObjects wins. Inactive
        // objects are never found.
        var go = EngineHost.ActiveObjects.LastOrDefault(o => o.name == name);
        if (go == null) throw new ArgumentException("no active object " + name);
        return go;
    }

    static Type GameType(string name)
    {
        // The game assembly is tried first, then the engine assembly under the UnityEngine
        // namespace, so "Camera" resolves to UnityEngine.Camera.
        return game.GetType(name) ?? typeof(GameObject).Assembly.GetType("UnityEngine." + name)
            ?? throw new ArgumentException("no type " + name);
    }

    static object Active(Type type)
    {
        // Returns the first component on an active object that is of the type or derives from it.
        // A disabled Behaviour is skipped, while a plain Component such as Transform always
        // counts. Returns null if none matches.
        return EngineHost.ActiveObjects.SelectMany(o => o.GetComponents<Component>())
            .FirstOrDefault(c => type.IsInstanceOfType(c) && (!(c is Behaviour b) || b.enabled));
    }

    /// <summary>
    /// "ComboManager.Foo 3" splits at the last dot into type and method. The first public method
    /// with that name and that many parameters is taken, so among overloads of equal arity the
    /// order of GetMethods decides. A target without a dot throws in Substring.
    /// </summary>
    void Call(string target, string[] args)
    {
        int dot = target.LastIndexOf('.');
        Type type = GameType(target.Substring(0, dot));
        var method = type.GetMethods(BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static)
            .First(m => m.Name == target.Substring(dot + 1) && m.GetParameters().Length == args.Length);
        // Instance methods run on the first active, enabled component of the type.
        object self = method.IsStatic ? null : Active(type) ?? throw new ArgumentException("no active " + type.Name);
        var values = method.GetParameters().Select((p, i) => Convert(args[i], p.ParameterType)).ToArray();
        object result = method.Invoke(self, values);
        if (method.ReturnType != typeof(void)) output.WriteLine(target + " -> " + Show(result));
        EngineHost.Frame();
    }

    static object Convert(string s, Type t)
    {
        // Enums are parsed by name and strings pass through unchanged. Everything else goes
        // through ChangeType, so "1.5" becomes a float and "true" a bool.
        if (t.IsEnum) return Enum.Parse(t, s);
        if (t == typeof(string)) return s;
        return System.Convert.ChangeType(s, t, inv);
    }

    /// <summary>
    /// Non-public members are included, and the first member with the name is used. Anything other
    /// than a field or property fails the cast, and Run reports it.
    /// </summary>
    static object Get(string target)
    {
        int dot = target.LastIndexOf('.');
        Type type = GameType(target.Substring(0, dot));
        string name = target.Substring(dot + 1);
        const BindingFlags all = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static;
        MemberInfo member = type.GetMember(name, all).FirstOrDefault() ?? throw new ArgumentException("no member " + name);
        bool isStatic = member is FieldInfo f ? f.IsStatic : ((PropertyInfo)member).GetMethod.IsStatic;
        object self = isStatic ? null : Active(type) ?? throw new ArgumentException("no active " + type.Name);
        return member is FieldInfo fi ? fi.GetValue(self) : ((PropertyInfo)member).GetValue(self);
    }

    static string Show(object value)
    {
        // A string is itself IEnumerable, so it is excluded here and printed whole. Lists print
        // recursively, e.g. [1, 2.5].
        if (value is System.Collections.IEnumerable list && !(value is string))
            return "[" + string.Join(", ", list.Cast<object>().Select(Show)) + "]";
        return value is IFormattable x ? x.ToString(null, inv) : value?.ToString() ?? "null";
    }

    /// <summary>
    /// The first control found, in the order toggle, dropdown, input field, takes the value, e.g.
    /// "true", "2" or free text.
    /// </summary>
    static void Set(GameObject go, string value)
    {
        var toggle = go.GetComponent<Toggle>();
        var dropdown = go.GetComponent<Dropdown>();
        var input = go.GetComponent<InputField>();
        if (toggle != null) toggle.isOn = bool.Parse(value);
        else if (dropdown != null) dropdown.value = int.Parse(value);
        else if (input != null) input.text = value;
        else throw new ArgumentException(go.name + " has no control to set");
    }

    void ShowScreen()
    {
        // The menu line appears only if a MenuManager type exists and an active one is found.
        // Texts follow in ActiveObjects order.
        Type menus = game.GetType("MenuManager");
        object menu = menus == null ? null : Active(menus);
        if (menu != null) output.WriteLine("menu: " + menus.GetProperty("CurrentMenu").GetValue(menu));
        foreach (var go in EngineHost.ActiveObjects)
        {
            var text = go.GetComponent<Text>();
            if (text != null) output.WriteLine(go.name + ": " + text.text);
            var tmp = go.GetComponent<TMPro.TextMeshProUGUI>();
            if (tmp != null) output.WriteLine(go.name + ": " + tmp.text);
        }
    }
}
