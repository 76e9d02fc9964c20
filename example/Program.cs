/*
 * Plays the game from standard input. Main registers the scene builders, loads scene 0 and runs
 * one frame, then sends each non-blank line to Run and prints the state. Run checks a command's
 * words, hands the input to Host or moves an object directly, then advances enough frames for the
 * scripts to react. Print reports the loaded level and the last OnGUI pass, and empties the
 * opened-URL and log lists after showing them.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Starts the game at scene 0 and plays it from typed commands until the input ends, printing after
/// each one the scene and what the last frame drew, opened and logged.
/// </summary>
public static class Program
{
    const string Help = "commands: frames N | click NAME | key NAME [N] | axis NAME VALUE | wheels RPM [SIDEWAYSSLIP] | hit A B [SPEED] | place OBJECT X Y Z [RX RY RZ] | show [OBJECT] | prefs";

    public static void Main()
    {
        Scenes.Register();
        Host.Load(0);
        // Load only builds scene 0. This frame runs Start and the first OnGUI pass, so the first
        // Print already lists the menu's labels and buttons.
        Host.Frame();
        Console.WriteLine(Help);
        Print();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length > 0)
            {
                Console.WriteLine(Run(words) ?? "");
                Print();
            }
        }
    }

    // Runs one command; returns what it has to say, or an error, which changes nothing.
    static string Run(string[] words)
    {
        // rest rejoins the words after the command with single spaces, so button and object names
        // may contain spaces, such as "Main Camera".
        string rest = string.Join(" ", words.Skip(1));
        float first = 0, second = 0;
        // numbers and third are true when their word is missing or parses, so each case guard
        // checks the word count too. A missing number leaves first or second at 0; for example,
        // "wheels 300" sets sidewaysSlip to 0. A command whose guard fails falls to default and
        // prints the help.
        bool numbers = words.Length < 2 || float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out first);
        bool third = words.Length < 3 || float.TryParse(words[2], NumberStyles.Float, CultureInfo.InvariantCulture, out second);
        switch (words[0])
        {
            case "frames" when words.Length == 2 && numbers && first >= 1:
                Frames((int)first);
                return null;
            case "click" when words.Length > 1:
                if (!Host.Drawn.Contains(("button", rest)))
                    return "no button " + rest;
                Host.Click(rest);
                // One frame lets OnGUI see the click, and a scene load it starts happens at the
                // end of that frame. The second frame draws the new scene, so Print shows it.
                Frames(2);
                return null;
            // && binds tighter than ||, so this accepts either "key NAME", or "key NAME N" with N
            // of at least 1.
            case "key" when words.Length == 2 || words.Length == 3 && third && second >= 1:
                if (!Enum.TryParse(words[1], out KeyCode key))
                    return "no key " + words[1];
                int frames = words.Length == 3 ? (int)second : 1;
                Host.Press(key, frames);
                // Host counts down the held frames at the end of each frame. So "key Space 3"
                // holds Space through frames 1 to 3 and runs a fourth frame with it released.
                Frames(frames + 1);
                return null;
            case "axis" when words.Length == 3 && third:
                if (words[1] != "Horizontal" && words[1] != "Vertical")
                    return "no axis " + words[1];
                Host.SetAxis(words[1], second);
                Frames(1);
                return null;
            case "wheels" when (words.Length == 2 || words.Length == 3) && numbers && third:
                Host.SetWheels(first, second);
                Frames(1);
                return null;
            case "hit" when words.Length == 3 || words.Length == 4:
                GameObject a = GameObject.Find(words[1]), b = GameObject.Find(words[2]);
                float speed = 10;
                if (words.Length == 4 && !float.TryParse(words[3], NumberStyles.Float, CultureInfo.InvariantCulture, out speed))
                    return "bad speed " + words[3];
                if (!a || !b)
                    return "no object " + (a ? words[2] : words[1]);
                Host.Collide(a, b, speed);
                Frames(1);
                return null;
            case "place" when words.Length == 5 || words.Length == 8:
                float[] values = new float[words.Length - 2];
                for (int i = 2; i < words.Length; i++)
                    if (!float.TryParse(words[i], NumberStyles.Float, CultureInfo.InvariantCulture, out values[i - 2]))
                        return "not a number: " + words[i];
                GameObject placed = GameObject.Find(words[1]);
                if (!placed)
                    return "no object " + words[1];
                placed.transform.position = new Vector3(values[0], values[1], values[2]);
                if (values.Length == 6)
                    placed.transform.eulerAngles = new Vector3(values[3], values[4], values[5]);
                Frames(1);
                return null;
            case "place":
                return "place takes OBJECT X Y Z, or OBJECT X Y Z RX RY RZ";
            case "show" when words.Length == 1:
                return string.Join("\n", Host.Active().Select(o => $"{o.name} [{o.tag}] {o.transform.position}"));
            case "show":
                GameObject shown = GameObject.Find(rest);
                if (!shown)
                    return "no object " + rest;
                return string.Join("\n", shown.GetComponents<Component>().Select(Describe));
            case "prefs" when words.Length == 1:
                return string.Join("\n", Host.Prefs.Select(p => $"{p.Key} = {p.Value}")) + "\n" + Describe(gamecontrol.control);
            default:
                return "unknown command: " + string.Join(" ", words) + "\n" + Help;
        }
    }

    static void Frames(int count)
    {
        for (int i = 0; i < count; i++)
            Host.Frame();
    }

    // A component's public fields, and the properties of its own engine type, such as a MeshFilter's mesh.
    static string Describe(Component component) =>
        component.GetType().Name + string.Concat(component.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance)
            .Select(f => $"\n  {f.Name} = {Format(f.GetValue(component))}").Concat(component.GetType()
            .GetProperties(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)
            .Select(p => $"\n  {p.Name} = {Format(p.GetValue(component))}")));

    /// <summary>
    /// The order of the cases matters. A Component prints as its object's name, a Quaternion as
    /// Euler angles, and an array element by element through Format. Numbers use the invariant
    /// culture, so decimals print with a point.
    /// </summary>
    static string Format(object value) => value switch
    {
        null => "null",
        Mesh mesh => string.Join(" ", mesh.vertices),
        Quaternion rotation => rotation.eulerAngles.ToString(),
        Component component => component.gameObject.name,
        GUIStyle style => style.name,
        Array items => "[" + string.Join(", ", items.Cast<object>().Select(Format)) + "]",
        IFormattable number => number.ToString(null, CultureInfo.InvariantCulture),
        _ => value.ToString()
    };

    static void Print()
    {
        Console.WriteLine("scene " + Application.loadedLevel);
        // Line breaks in a label become spaces so each drawn item stays on one line, and the kind
        // is padded to six characters.
        foreach ((string kind, string text) in Host.Drawn)
            Console.WriteLine($"  {kind,-6} {text.Replace("\r\n", " ").Trim()}");
        Host.Urls.ForEach(url => Console.WriteLine("  opened " + url));
        Host.Log.ForEach(entry => Console.WriteLine("  log    " + entry));
        // Urls and Log are emptied once printed, so the next Print shows only what later frames
        // added; Host rebuilds Drawn in each OnGUI pass instead.
        Host.Urls.Clear();
        Host.Log.Clear();
    }
}
