// The start: plays the game from typed commands, one a line on standard input, doing the engine's
// part (button presses, triggers, time, keys and sticks), and prints what changed after each one.
// Changes are compared with the state before the command, or with a scene as it was built when one
// loads during the command.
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
        Watch();
        Engine.Load("Canvas");
        Engine.Frame();
        Report();
    }

    static Dictionary<GameObject, Dictionary<string, string>> seen;
    static Dictionary<string, object> prefs;
    static string[] settings;

    /// <summary>What the report compares with: the objects, PlayerPrefs and the engine-wide values.</summary>
    static void Watch()
    {
        seen = Look();
        prefs = new Dictionary<string, object>(PlayerPrefs.values);
        settings = Settings();
    }

    /// <summary>Called by Scenes when a scene is built, before its Awake: the report compares with it.</summary>
    internal static void Built() => seen = Look();

    public static GameObject Find(string name) => Engine.objects.FirstOrDefault(o => o.name == name);

    public static void Run(string line)
    {
        string[] w = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
        if (w.Length == 0 || w[0].StartsWith("#")) return;
        Console.WriteLine("> " + line.Trim());
        Watch();
        int frames = w[0] == "key" ? 0 : 1;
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
        Report();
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

    /// <summary>Each object's state: shown, text and value, and the rest as the CHANGE it prints, by key.</summary>
    static Dictionary<GameObject, Dictionary<string, string>> Look() => Engine.objects.ToDictionary(o => o, o =>
    {
        Vector3 p = o.transform.position, e = o.transform.rotation.eulerAngles;
        var state = new Dictionary<string, string>
        {
            ["shown"] = o.activeSelf ? "shown" : "hidden", ["text"] = o.GetComponent<Text>()?.text, ["value"] = o.GetComponent<Slider>()?.value.ToString(),
            ["at"] = "at " + Format(p.x, p.y, p.z), ["turned"] = "turned " + Format(e.x, e.y, e.z),
        };
        var components = o.GetComponents<Component>();
        for (int i = 0; i < components.Length; i++)
        {
            var c = components[i];
            bool? enabled = c is Behaviour b ? b.enabled : c is Collider collider ? collider.enabled : c is Renderer renderer ? renderer.enabled : null;
            if (enabled != null) state[i + " on"] = c.GetType().Name + (enabled == true ? " on" : " off");
            if (c is Rigidbody body) state[i + " kinematic"] = body.isKinematic ? "kinematic" : "not kinematic";
            if (c is RCC_CarControllerV3 car) state[i + " control"] = "canControl " + (car.canControl ? "true" : "false");
            if (c is RCCCarCamera camera) state[i + " camera"] = "camera " + camera.distance.ToString(CultureInfo.InvariantCulture) + "/" + camera.height.ToString(CultureInfo.InvariantCulture);
            if (c is Animation animation) state[i + " clip"] = "playing " + animation.playing;
            if (c is Renderer r)
            {
                state[i + " texture"] = "texture " + r.material.mainTexture?.name;
                state[i + " offset"] = "texture offset " + Format(r.material.mainTextureOffset.x, r.material.mainTextureOffset.y);
            }
            if (c is AudioSource sound) state[i + " sound"] = sound.isPlaying ? "sound playing" : "sound stopped";
        }
        return state;
    });

    /// <summary>(x, y, z) with one decimal.</summary>
    static string Format(params float[] values) => "(" + string.Join(", ", values.Select(v => v.ToString("0.0", CultureInfo.InvariantCulture))) + ")";

    static string[] Settings() => new[]
    {
        "Time.timeScale = " + Time.timeScale.ToString(CultureInfo.InvariantCulture),
        "AudioListener.pause = " + (AudioListener.pause ? "true" : "false"),
        "RCC_Settings useSteeringWheelForSteering = " + (RCC_Settings.Instance.useSteeringWheelForSteering ? "true" : "false")
            + ", useAccelerometerForSteering = " + (RCC_Settings.Instance.useAccelerometerForSteering ? "true" : "false"),
    };

    /// <summary>Up to 8 names, then how many more.</summary>
    static string Names(List<string> names) => string.Join(", ", names.Take(8)) + (names.Count > 8 ? " and " + (names.Count - 8) + " more" : "");

    /// <summary>Prints objects shown or hidden, texts and slider values, the other changes of each
    /// object (objects with the same change on one line), the engine-wide values and PlayerPrefs keys
    /// that changed.</summary>
    static void Report()
    {
        var after = Look();
        var changes = new Dictionary<string, List<string>>();
        var texts = new List<string>();
        foreach (var o in Engine.objects.Where(seen.ContainsKey))
            foreach (var pair in after[o].Where(pair => seen[o].TryGetValue(pair.Key, out var old) && old != pair.Value))
            {
                string change = pair.Key == "text" || pair.Key == "value" ? null : pair.Value;
                if (change != null) (changes.TryGetValue(change, out var names) ? names : changes[change] = new List<string>()).Add(o.name);
                else texts.Add(o.name + " " + pair.Key + ": " + pair.Value);
            }
        foreach (var shown in new[] { "shown", "hidden" })
            if (changes.Remove(shown, out var names)) Console.WriteLine(shown + ": " + Names(names));
        texts.ForEach(Console.WriteLine);
        foreach (var change in changes) Console.WriteLine(Names(change.Value) + ": " + change.Key);
        foreach (var setting in Settings().Except(settings)) Console.WriteLine(setting);
        foreach (var pref in PlayerPrefs.values)
            if (!prefs.TryGetValue(pref.Key, out var old) || !old.Equals(pref.Value)) Console.WriteLine("PlayerPrefs " + pref.Key + " = " + pref.Value);
        foreach (var key in prefs.Keys.Except(PlayerPrefs.values.Keys)) Console.WriteLine("PlayerPrefs " + key + " deleted");
    }
}
