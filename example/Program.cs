// The start: hosts the game the way the engine would. It registers the levels and prefabs, loads
// the first level, then steps frames and feeds input and contacts from typed commands, one a line.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Text.RegularExpressions;
using UnityEngine;

public static class Program
{
    public static void Main(string[] args)
    {
        // Must be set before the main level is built, because MainLevel copies Scenes.skipMenu
        // onto the MenuCameraScript it creates.
        Scenes.skipMenu = Array.IndexOf(args, "skipMenu") >= 0;
        Scenes.Register();
        Engine.LoadLevel("loading");
        // Commands run one per line until input ends or Engine.quit is set. A failing command does
        // not stop the loop.
        string line;
        while (!Engine.quit && (line = Console.ReadLine()) != null) Run(line);
    }

    /// <summary>Runs one command; a bad one prints one error line.</summary>
    public static void Run(string line)
    {
        var words = new List<string>();
        // A double-quoted run becomes one word without its quotes, and anything else splits on
        // whitespace. For example, move "Daylight Simple Water" 1 2 3 gives five words, so names
        // with spaces must be quoted.
        foreach (Match m in Regex.Matches(line, "\"([^\"]*)\"|(\\S+)")) words.Add(m.Groups[1].Success ? m.Groups[1].Value : m.Groups[2].Value);
        if (words.Count == 0) return;
        try
        {
            // Cases key on the command and its word count together. A move with a missing
            // coordinate gives move/4, matches nothing and falls to the unknown-command error.
            switch (words[0] + "/" + words.Count)
            {
                case "wait/2": Engine.Step(int.Parse(words[1])); break;
                case "press/2": Input.SetButton(words[1], true); break;
                case "release/2": Input.SetButton(words[1], false); break;
                case "axis/3":
                    // The game's input settings read L-Trigger and R-Trigger from one shared axis.
                    foreach (var axis in words[1] is "L-Trigger" or "R-Trigger" ? new[] { "L-Trigger", "R-Trigger" } : new[] { words[1] })
                        Input.SetAxis(axis, Number(words[2]));
                    break;
                case "trigger/4" when words[1] == "enter": Engine.TriggerEnter(Find(words[2]), Find(words[3])); break;
                case "trigger/4" when words[1] == "exit": Engine.TriggerExit(Find(words[2]), Find(words[3])); break;
                case "collide/3": Engine.Collide(Find(words[1]), Find(words[2])); break;
                case "move/5": Find(words[1]).transform.position = new Vector3(Number(words[2]), Number(words[3]), Number(words[4])); break;
                // The text is converted to the member's declared type, so int, float, bool and
                // string members work. A type that Convert.ChangeType cannot make from a string
                // throws, and the catch below prints it.
                case "set/5": Member(words, out var target, out var member, out var type); Write(member, target, Convert.ChangeType(words[4], type, CultureInfo.InvariantCulture)); break;
                case "get/4":
                    Member(words, out target, out member, out _);
                    // Prints the object, component and member words back, then " = " and the value
                    // in invariant form.
                    Console.WriteLine(string.Join(" ", words.GetRange(1, 3)) + " = " + Text(member is FieldInfo f ? f.GetValue(target) : ((PropertyInfo)member).GetValue(target)));
                    break;
                case "gui/1":
                    // Lists each entry of Engine.Draws as texture name, rect x, y, width and
                    // height, and the colour's alpha. A null texture prints as none.
                    foreach (var (texture, r, color) in Engine.Draws)
                        Console.WriteLine(string.Join(" ", "gui", texture != null ? texture.name : "none", Text(r.x), Text(r.y), Text(r.width), Text(r.height), Text(color.a)));
                    break;
                default: throw new ArgumentException("unknown command: " + line);
            }
        }
        catch (Exception e)
        {
            // Any exception ends up here as a single line, whether it comes from a bad number, a
            // missing object or member, or a failed conversion.
            Console.WriteLine("error: " + e.Message);
        }
    }

    /// <summary>
    /// Invariant culture, so 0.5 parses the same whatever the machine's locale.
    /// </summary>
    static float Number(string text) => float.Parse(text, CultureInfo.InvariantCulture);

    static GameObject Find(string name) => GameObject.Find(name) ?? throw new ArgumentException("no object " + name);

    static void Member(List<string> words, out Component target, out MemberInfo member, out Type type)
    {
        target = Find(words[1]).GetComponent(words[2]) ?? throw new ArgumentException("no component " + words[2] + " on " + words[1]);
        const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public;
        // Only public instance members are found, and a field wins over a property of the same
        // name. Private state such as Enemy's hitTimer cannot be read or set this way.
        member = (MemberInfo)target.GetType().GetField(words[3], flags) ?? target.GetType().GetProperty(words[3], flags) ?? throw new ArgumentException("no member " + words[3]);
        type = member is FieldInfo f ? f.FieldType : ((PropertyInfo)member).PropertyType;
    }

    static void Write(MemberInfo member, object target, object value)
    {
        if (member is FieldInfo f) f.SetValue(target, value);
        else ((PropertyInfo)member).SetValue(target, value);
    }

    static string Text(object value) => Convert.ToString(value, CultureInfo.InvariantCulture);
}
