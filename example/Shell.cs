// The host's commands, one a line: load, run, click, send, trigger, collide, key, set, move, show,
// prefs. Each input command is followed by one frame of 1/60 s, as input arrives within a frame.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

public class Shell
{
    /// <summary>
    /// Shared by every Shell instance, so Scenes.Register runs once per process however many shells
    /// are made.
    /// </summary>
    static bool registered;

    public Shell()
    {
        if (!registered) Scenes.Register();
        registered = true;
    }

    /// <summary>
    /// Runs one command line and returns the text it printed. Any failure, such as a missing word,
    /// an unknown object or a bad number, is caught below and reported as a "can't:" line instead
    /// of being thrown. An empty line fails at w[0] and is reported the same way.
    /// </summary>
    public string Run(string line)
    {
        // Words are split on spaces and runs of spaces collapse, so an object name or path can
        // only be addressed if it has no spaces.
        string[] w = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        var output = new StringBuilder();
        try
        {
            switch (w[0])
            {
                case "load":
                    Host.Load(w[1]);
                    Host.Frame();
                    output.AppendLine("loaded " + w[1]);
                    break;
                case "run":
                    // Seconds become a whole number of frames. With frames of 1/60 s, "run 0.5"
                    // gives 30 frames and "run 0.01" gives round(0.6) = 1. A negative time gives
                    // no frames.
                    int frames = (int)Math.Round(float.Parse(w[1], CultureInfo.InvariantCulture) / Host.FrameTime);
                    for (int i = 0; i < frames; i++) Host.Frame();
                    output.AppendLine("ran " + w[1] + " s, scene " + UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
                    break;
                case "click":
                    // If the object has no Button, button is null and the next line throws. That
                    // ends as "can't: ...".
                    Button button = Find(w[1]).GetComponent<Button>();
                    // A hidden object or a disabled Button reports "not shown". A Button that is
                    // not interactable reports "can't be pressed". In both cases nothing is
                    // invoked, but the frame below still runs.
                    if (!button.gameObject.activeInHierarchy || !button.enabled) output.AppendLine(w[1] + " is not shown");
                    else if (!button.interactable) output.AppendLine(w[1] + " can't be pressed");
                    else
                    {
                        button.onClick.Invoke();
                        output.AppendLine("clicked " + w[1]);
                    }
                    Host.Frame();
                    break;
                case "send":
                    // Every word after the method name is joined back with single spaces into one
                    // argument. With no such words, the argument is null and the method is called
                    // bare.
                    Send(Find(w[1]), w[2], w.Length > 3 ? string.Join(" ", w.Skip(3)) : null);
                    Host.Frame();
                    output.AppendLine("sent " + w[2] + " to " + w[1]);
                    break;
                case "trigger":
                    // Any word other than enter or stay sends OnTriggerExit.
                    string message = w[1] == "enter" ? "OnTriggerEnter" : w[1] == "stay" ? "OnTriggerStay" : "OnTriggerExit";
                    GameObject zone = Find(w[2]);
                    // An inactive zone gets no message, but the frame still runs and the line is
                    // still printed.
                    if (zone.activeInHierarchy) zone.SendMessage(message, Find(w[3]).GetComponent<Collider>());
                    Host.Frame();
                    output.AppendLine(message + " " + w[2] + " with " + w[3]);
                    break;
                case "collide":
                    GameObject other = Find(w[2]);
                    // No physics runs, so the Collision is built by hand with one contact at the
                    // other object's position.
                    var collision = new Collision
                    {
                        gameObject = other,
                        collider = other.GetComponent<Collider>(),
                        contacts = new[] { new ContactPoint { point = other.transform.position } }
                    };
                    Find(w[1]).SendMessage("OnCollisionEnter", collision);
                    Host.Frame();
                    output.AppendLine(w[1] + " collided with " + w[2]);
                    break;
                case "key":
                    // The name must match a KeyCode member exactly, because Enum.Parse is
                    // case-sensitive here. The key is held before the frame, so Input.GetKeyDown
                    // is true during that frame.
                    Host.Hold((KeyCode)Enum.Parse(typeof(KeyCode), w[1]));
                    Host.Frame();
                    output.AppendLine("pressed " + w[1]);
                    break;
                case "set":
                    GameObject edited = Find(w[1]);
                    Set(edited, w[2], string.Join(" ", w.Skip(3)));
                    // Sent after the edit, as the Inspector does after a change, so the script can
                    // react to the new value.
                    edited.SendMessage("OnValidate");
                    Host.Frame();
                    output.AppendLine("set " + w[2] + " = " + string.Join(" ", w.Skip(3)));
                    break;
                case "move":
                    Transform moved = Find(w[1]).transform;
                    // Float parses with the invariant culture, so "1.5" reads the same under any
                    // machine locale.
                    moved.position = new Vector3(Float(w[2]), Float(w[3]), Float(w[4]));
                    Host.Frame();
                    output.AppendLine("moved " + w[1] + " to " + moved.position);
                    break;
                case "show":
                    // show and prefs run no frame, so they can be used without moving time on.
                    if (w.Length > 1) ShowObject(Find(w[1]), output);
                    else ShowScreen(output);
                    break;
                case "prefs":
                    // Ordinal order keeps the listing the same under any culture.
                    foreach (var p in Host.Prefs.OrderBy(p => p.Key, StringComparer.Ordinal))
                        output.AppendLine(p.Key + " = " + p.Value);
                    break;
                default:
                    output.AppendLine("unknown command " + w[0]);
                    break;
            }
        }
        catch (Exception e) when (!(e is OutOfMemoryException))
        {
            output.AppendLine("can't: " + e.Message);
        }
        return output.ToString();
    }

    static float Float(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

    /// <summary>An object by its name, unique among the scene's objects or its active ones, or by path.</summary>
    public static GameObject Find(string nameOrPath)
    {
        // A name or a full path matches. For example, two objects named Panel, one inactive,
        // resolve to the active one. If both are active, or there is no match, the lookup throws.
        var matches = Host.Objects.Where(g => g.name == nameOrPath || Path(g) == nameOrPath).ToList();
        if (matches.Count > 1) matches = matches.Where(g => g.activeInHierarchy).ToList();
        if (matches.Count != 1) throw new ArgumentException((matches.Count == 0 ? "no object " : "more than one object ") + nameOrPath);
        return matches[0];
    }

    static string Path(GameObject g)
    {
        // Built root first, for example "Canvas/Menu/Play".
        return g.transform.parent == null ? g.name : Path(g.transform.parent.gameObject) + "/" + g.name;
    }

    /// <summary>Calls the method with its argument turned into the parameter's type.</summary>
    static void Send(GameObject target, string method, string argument)
    {
        // The first script with the method decides the argument's type. If no script has it, the
        // command fails.
        foreach (MonoBehaviour script in Components(target).OfType<MonoBehaviour>())
        {
            Type[] types = Host.ParameterTypes(script, method);
            if (types == null) continue;
            // When the method takes no parameters, a given argument is dropped.
            if (argument == null || types.Length == 0) target.SendMessage(method);
            else target.SendMessage(method, Convert(argument, types[0]));
            return;
        }
        throw new ArgumentException("no script on " + target.name + " has " + method);
    }

    static object Convert(string value, Type type)
    {
        // Enums need Enum.Parse, which takes a member name. ChangeType covers numbers, bools and
        // strings with the invariant culture.
        if (type.IsEnum) return Enum.Parse(type, value);
        return System.Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
    }

    /// <summary>An Inspector edit: Component.field, a field or property, static ones too.</summary>
    static void Set(GameObject target, string path, string value)
    {
        // The path must be Type.member. Anything after a second dot is ignored.
        string[] parts = path.Split('.');
        // First throws when no component has that type name, and the command reports it.
        Component component = Components(target).First(c => c.GetType().Name == parts[0]);
        const BindingFlags flags = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.FlattenHierarchy;
        // A field is tried first, then a property. FlattenHierarchy also finds inherited statics.
        // If neither is found, property is null and SetValue throws.
        FieldInfo field = component.GetType().GetField(parts[1], flags);
        if (field != null) field.SetValue(component, Convert(value, field.FieldType));
        else
        {
            PropertyInfo property = component.GetType().GetProperty(parts[1], flags);
            property.SetValue(component, Convert(value, property.PropertyType));
        }
    }

    static Component[] Components(GameObject g)
    {
        // Child components are dropped, leaving only those on g itself.
        return g.GetComponentsInChildren<Component>().Where(c => c.gameObject == g).ToArray();
    }

    static void ShowScreen(StringBuilder output)
    {
        output.AppendLine("timeScale " + Time.timeScale + ", volume " + AudioListener.volume + ", targetFrameRate " + Application.targetFrameRate);
        foreach (GameObject g in Host.Objects.Where(g => g.activeInHierarchy))
        {
            foreach (Text t in Components(g).OfType<Text>())
                if (t.enabled && t.text.Length > 0) output.AppendLine(Path(g) + ": " + t.text);
            foreach (Button b in Components(g).OfType<Button>())
                output.AppendLine(Path(g) + " [" + (b.interactable ? "button" : "button, can't be pressed") + "]");
            foreach (Slider s in Components(g).OfType<Slider>())
                output.AppendLine(Path(g) + " slider " + s.value + " of " + s.maxValue);
            foreach (Image i in Components(g).OfType<Image>())
                if (i.fillAmount < 1f) output.AppendLine(Path(g) + " fill " + i.fillAmount.ToString("F2", CultureInfo.InvariantCulture));
        }
    }

    static void ShowObject(GameObject g, StringBuilder output, string indent = "")
    {
        output.AppendLine(indent + g.name + (g.activeSelf ? "" : " (off)") + (g.tag != "Untagged" ? " tag " + g.tag : "") + " at " + g.transform.position + " rotation " + g.transform.rotation);
        foreach (Component c in Components(g))
        {
            if (c is Transform) continue;
            output.AppendLine(indent + "  " + c.GetType().Name + (c is Behaviour b && !b.enabled ? " (off)" : ""));
            // Only public instance fields are listed. Properties and non-public fields are not
            // shown.
            foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
            {
                object v = f.GetValue(c);
                // Arrays show their length, Unity objects their name or "none", and other values
                // use ToString. A null value prints nothing after "=".
                string text = v is Array a ? "[" + a.Length + "]" : v is UnityEngine.Object o ? (o == null ? "none" : o.name) : v?.ToString();
                output.AppendLine(indent + "    " + f.Name + " = " + text);
            }
        }
        // Each level of children is indented two more spaces.
        foreach (Transform child in g.transform) ShowObject(child.gameObject, output, indent + "  ");
    }
}
