// The start: loads the scene and runs the frame loop on the commands read from standard input (see README.md).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    /// <summary>
    /// Root that Find resolves paths from and Show prints below; Load sets it, so Run needs Load to
    /// have run first.
    /// </summary>
    public static GameObject Canvas;

    public static void Main()
    {
        Load();
        string line;
        // Runs until standard input ends; only "show" returns text, and its lines already end in
        // "\n".
        while ((line = Console.ReadLine()) != null)
            Console.Write(Run(line));
    }

    public static void Load()
    {
        Canvas = Scene.Load();
        Frames();
    }

    // time passes between a user's actions
    static void Frames()
    {
        for (int i = 0; i < 5; i++) Engine.RunFrame();
    }

    // runs one command and returns what it prints
    public static string Run(string line)
    {
        // "click" keeps four words so its argument may hold spaces, and the rest keep three so
        // typed text may; "move Chart/Tasks -150 40" gives words[2] = "-150 40", which is split
        // again below.
        string[] words = line.Split(' ', line.StartsWith("click ") ? 4 : 3);
        string shown = "";
        try
        {
            switch (words[0])
            {
                // "type X " with a trailing space, or with no text at all, empties the field.
                case "type": Find(words[1]).GetComponent<TMP_InputField>().text = words.Length > 2 ? words[2] : ""; break;
                case "pick": Find(words[1]).GetComponent<TMP_Dropdown>().value = int.Parse(words[2]); break;
                case "click": Click(words[1], words[2], words.Length > 3 ? words[3] : null); break;
                case "move":
                    float[] xy = words[2].Split(' ').Select(w => float.Parse(w, CultureInfo.InvariantCulture)).ToArray();
                    Find(words[1]).transform.position = new Vector3(xy[0], xy[1], 0);
                    break;
                case "show": shown = Show(Canvas.transform, ""); break;
                default: throw new ArgumentException("unknown command: " + line);
            }
        }
        catch (Exception e)
        {
            // Reflection wraps what an invoked method throws, so the inner exception is printed; a
            // failed command still runs its frames below.
            Console.Error.WriteLine(e is TargetInvocationException ? e.InnerException : e);
        }
        Frames();
        return shown;
    }

    // names below Canvas joined by '/'; a number picks the Nth child
    static GameObject Find(string path)
    {
        Transform t = Canvas.transform;
        foreach (string name in path.Split('/'))
            t = t == null ? null : int.TryParse(name, out int n) ? (n < t.childCount ? t.GetChild(n) : null) : t.Find(name);
        return t?.gameObject;
    }

    // a public method of a script on PATH, as a button's On Click entry calls it; a class's static one where PATH names no object
    static void Click(string path, string method, string arg)
    {
        // With an argument, only a method taking one string matches; without one, only a
        // parameterless method matches.
        Type[] types = arg == null ? Type.EmptyTypes : new[] { typeof(string) };
        GameObject g = Find(path);
        object target = g?.GetComponents<MonoBehaviour>().FirstOrDefault(b => b.GetType().GetMethod(method, types) != null);
        // With no object at PATH, PATH is read as a type name in the scripts' assembly and the
        // null target calls its static method, as "click FileIO CreatFiles" does in the tests; if
        // neither is found, the null type throws and Run prints the exception.
        Type type = target?.GetType() ?? typeof(DataManager).Assembly.GetType(path);
        type.GetMethod(method, types).Invoke(target, arg == null ? null : new object[] { arg });
    }

    /// <summary>
    /// Goes depth first and skips inactive subtrees; an object with nothing to read is left out
    /// unless something below it is shown. Canvas itself is not printed, so its children are
    /// indented by two spaces and each level adds two more.
    /// </summary>
    static string Show(Transform t, string indent)
    {
        string children = "";
        for (int i = 0; i < t.childCount; i++)
            if (t.GetChild(i).gameObject.activeInHierarchy) children += Show(t.GetChild(i), indent + "  ");
        string read = Read(t.gameObject);
        if (t == Canvas.transform || read == "" && children == "") return children;
        return indent + t.gameObject.name + read + "\n" + children;
    }

    // what a person reads on an object
    static string Read(GameObject g)
    {
        var parts = new List<string>();
        foreach (Component c in g.GetComponents<Component>())
            switch (c)
            {
                case TextMeshProUGUI text:
                    // A colour is listed only where one was set to something other than the
                    // default.
                    parts.Add("\"" + text.text + "\"" + (text.color == default ? "" : " colour " + text.color));
                    break;
                case TMP_InputField input: parts.Add("[" + input.text + "]"); break;
                case TMP_Dropdown dropdown:
                    // The selected option is bracketed, e.g. "ann | (bob) | + New User".
                    parts.Add(string.Join(" | ", dropdown.options.Select((o, i) => i == dropdown.value ? "(" + o.text + ")" : o.text)));
                    break;
                case Image image when image.color != default: parts.Add("colour " + image.color); break;
                case LayoutElement row when row.preferredWidth > 0: parts.Add("row width " + row.preferredWidth); break;
                case RectTransform rect:
                    if (rect.anchoredPositionSet) parts.Add($"x {rect.anchoredPosition.x} width {rect.sizeDelta.x}");
                    if (rect.positionSet) parts.Add($"position {rect.position.x} {rect.position.y}");
                    break;
            }
        return parts.Count == 0 ? "" : ": " + string.Join(", ", parts);
    }
}
