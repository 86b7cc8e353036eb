// The start: plays the game from typed commands, one a line on standard input, doing the engine's
// part (button presses, triggers, time, keys and sticks), and prints what changed after each one.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Commands
{
    public static void Main()
    {
        Boot();
        for (string line; !Engine.quit && (line = Console.ReadLine()) != null;) Run(line);
    }

    /// <summary>Registers the scenes and opens the main menu, where the game starts.</summary>
    public static void Boot()
    {
        Scenes.Register();
        Engine.Load("Canvas");
        Engine.Frame();
    }

    public static GameObject Find(string name) => Engine.objects.FirstOrDefault(o => o.name == name);

    public static void Run(string line)
    {
        string[] w = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
        if (w.Length == 0 || w[0].StartsWith("#")) return;
        Console.WriteLine("> " + line.Trim());
        var before = Look();
        var prefs = new Dictionary<string, object>(PlayerPrefs.values);
        int frames = 1;
        if (w[0] == "click" && w.Length >= 3 && Find(w[1]) is GameObject target)
            target.SendMessage(w[2], Argument(target, w[2], w.Length > 3 ? w[3] : null));
        else if ((w[0] == "enter" || w[0] == "exit") && w.Length == 3)
            Touch(w[0] == "enter" ? "OnTriggerEnter" : "OnTriggerExit", w[1], w[2]);
        else if (w[0] == "wait" && w.Length == 2 && float.TryParse(w[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds))
            frames = (int)Math.Round(seconds / Engine.Step);
        else if (w[0] == "key" && w.Length == 2 && Enum.TryParse(w[1], out KeyCode key))
            Engine.Press(key);
        else if (w[0] == "stick" && w.Length == 4 && float.TryParse(w[3], NumberStyles.Float, CultureInfo.InvariantCulture, out float value))
            TouchControlsKit.InputManager.SetAxis(w[1], w[2], value);
        else
        {
            Console.WriteLine("unknown command or object: " + line);
            return;
        }
        for (int i = 0; i < frames && !Engine.quit; i++) Engine.Frame();
        Report(before, prefs);
    }

    /// <summary>A button's argument: the object of that name where the method takes a GameObject.</summary>
    static object Argument(GameObject target, string method, string argument)
    {
        bool takesObject = target.GetComponents<MonoBehaviour>()
            .Any(b => b.GetType().GetMethod(method)?.GetParameters().FirstOrDefault()?.ParameterType == typeof(GameObject));
        return argument != null && takesObject ? Find(argument) : argument;
    }

    /// <summary>The collider of each other object enters or leaves each object's trigger; both must be active.</summary>
    static void Touch(string message, string name, string otherName)
    {
        bool touched = false;
        var others = Many(otherName);
        foreach (var target in Many(name))
        {
            foreach (var other in others)
            {
                if (!target || !other || !target.activeInHierarchy || !other.activeInHierarchy || target.GetComponent<Collider>() is Collider own && !own.enabled) continue;
                target.SendMessage(message, other.GetComponent<Collider>() ?? other.AddComponent<BoxCollider>());
                touched = true;
            }
        }
        if (!touched) Console.WriteLine("nothing touches: " + name + " and " + otherName + " are not both active with colliders on");
    }

    /// <summary>An object by name, else by tag; a name ending in * is every active object whose name begins so.</summary>
    static List<GameObject> Many(string name) => name.EndsWith("*")
        ? Engine.objects.Where(o => o.activeInHierarchy && o.name.StartsWith(name.TrimEnd('*'))).ToList()
        : new List<GameObject> { Find(name) ?? GameObject.FindGameObjectWithTag(name) };

    static Dictionary<GameObject, (bool shown, string text, float? value)> Look() =>
        Engine.objects.ToDictionary(o => o, o => (o.activeSelf, o.GetComponent<Text>()?.text, o.GetComponent<Slider>()?.value));

    /// <summary>Prints objects shown or hidden, texts and slider values that changed (within one
    /// scene), and PlayerPrefs keys that changed.</summary>
    static void Report(Dictionary<GameObject, (bool shown, string text, float? value)> before, Dictionary<string, object> prefs)
    {
        if (Engine.objects.All(before.ContainsKey))
        {
            var after = Look();
            foreach (var shown in new[] { true, false })
            {
                var names = Engine.objects.Where(o => o.activeSelf == shown && before[o].shown != shown).Select(o => o.name).ToList();
                if (names.Count > 0) Console.WriteLine((shown ? "shown: " : "hidden: ") + string.Join(", ", names.Take(8)) + (names.Count > 8 ? " and " + (names.Count - 8) + " more" : ""));
            }
            foreach (var o in Engine.objects)
            {
                if (before[o].text != after[o].text) Console.WriteLine(o.name + " text: " + after[o].text);
                if (before[o].value != after[o].value) Console.WriteLine(o.name + " value: " + after[o].value);
            }
        }
        foreach (var pref in PlayerPrefs.values)
            if (!prefs.TryGetValue(pref.Key, out var old) || !old.Equals(pref.Value)) Console.WriteLine("PlayerPrefs " + pref.Key + " = " + pref.Value);
        foreach (var key in prefs.Keys.Except(PlayerPrefs.values.Keys)) Console.WriteLine("PlayerPrefs " + key + " deleted");
    }
}
