// The engine's part for the start: builds the three scenes that the game loads by name, in code.
// Objects are made where a script needs a tag, a component, a child or a number; every other public
// field gets a blank placeholder named after it, hidden, and shared by every script that names it
// (case aside) or names it under an alias below.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.Utility;

public static class Scenes
{
    /// <summary>
    /// Lookup of the scene's objects by name, used by Make and Part. Case is ignored, so a field
    /// named "instruction" and one named "Instruction" share one placeholder. It is cleared at each
    /// Build, so a scene never reuses the previous scene's objects.
    /// </summary>
    static readonly Dictionary<string, GameObject> named = new Dictionary<string, GameObject>(StringComparer.OrdinalIgnoreCase);

    /// <summary>Fields that mean an object of another name, by "Script.Field" or by field; a list
    /// of names fills an array (other arrays get twelve entries, Field0 to Field11).</summary>
    static readonly Dictionary<string, string> aliases = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
    {
        ["OriginalPlowMachine"] = "Plow", ["Detector.PlowMachine"] = "Plow", ["OriginalSeederMachine"] = "Seeder",
        ["BarrowCopy"] = "Trolley", ["WheatHeaderCopy"] = "WheatHeader", ["SeederMachine"] = "Seeder_copy",
        ["TrolleyMachine"] = "Trolley_copy", ["HarvestMachine"] = "Harvester", ["HarvstMAchine"] = "Harvester",
        ["Wheatfield"] = "Wheat", ["Cornfield"] = "Corn", ["Sunflowerfield"] = "Sunflower", ["SeedType"] = "SeedTypePanel",
        ["Redlight"] = "Redspot", ["ads_Camera"] = "AdsCamera", ["Cam_btn"] = "camera_btn", ["Switch_button"] = "Switch_btn",
        ["TractorPlay.Player"] = "Tractor", ["PlowMachine.Unattach_btn"] = "unattach_plow",
        ["SeederMachine.Unattach_btn"] = "unattach_seeder", ["AttachBarrow.Unattach_btn"] = "unattach_trolley",
        ["WheatHeader.Unattach_btn"] = "unattach_header",
        ["TractorPlay.Showpath"] = "Showpath0", ["TractorPlay.Showpath_previous"] = "Showpath10",
        ["PlowMachine.Showpath"] = "Showpath0,Showpath1", ["PlowWork.Showpath"] = "Showpath1,Showpath2,Showpath3,Showpath4",
        ["SeederMachine.Showpath"] = "Showpath2,Showpath3", ["WheatHeader.Showpath"] = "Showpath4,Showpath6",
        ["Cutter.Showpath"] = "Showpath6,Showpath5", ["AttachBarrow.Showpath"] = "Showpath5,Showpath8",
        ["MOveUp.Showpath"] = "Showpath8,Showpath9", ["ShowWay.Showpath"] = "Waypoint0,Waypoint1,Waypoint2,Waypoint3",
    };

    /// <summary>
    /// Each builder is stored under the name the game loads. Engine.Load clears the old scene and
    /// then runs it.
    /// </summary>
    public static void Register()
    {
        Engine.Register("Canvas", () => Build(() =>
        {
            Make("MainMenu").AddComponent<MainUtility>();
            Make("Share").AddComponent<Share>();
            Make("RewardedAds").AddComponent<RewardedAds>();
        }));
        Engine.Register("Loading", () => Build(() => Make("LoadingScreen").AddComponent<LoadingScreen>()));
        Engine.Register("Day", () => Build(Day));
    }

    /// <summary>
    /// Order matters: make every object the scene needs first, then wire every script, so an alias
    /// or field name finds the real object before a placeholder is made for it. The object list is
    /// copied first because Part can make new objects while wiring runs.
    /// </summary>
    static void Build(Action scene)
    {
        named.Clear();
        scene();
        foreach (var script in Engine.objects.ToArray().SelectMany(o => o.GetComponents<MonoBehaviour>())) Wire(script);
        // Runs after wiring and before any Awake, because Engine.Load calls Awaken only after the
        // builder returns. The first report after a load is therefore measured against the scene
        // as it was built.
        Commands.Built();
    }

    /// <summary>
    /// TryAdd keeps the first object of a name. Later objects with the same name, case aside, exist
    /// but are never handed out by Part.
    /// </summary>
    static GameObject Make(string name, GameObject parent = null, string tag = "Untagged")
    {
        var o = new GameObject(name) { tag = tag };
        if (parent) o.transform.parent = parent.transform;
        named.TryAdd(name, o);
        return o;
    }

    static void Day()
    {
        // SeederMachine.Start finds this object by the "Player" tag and takes its Rigidbody, which
        // it freezes while an instruction shows.
        var tractor = Make("Tractor", null, "Player");
        tractor.AddComponent<Rigidbody>();
        tractor.AddComponent<RCC_CarControllerV3>();
        // Only a collider on an object tagged "Connector" hitches a machine. For "enter
        // Seeder_copy Connector", Commands.Touch gives this child a BoxCollider, since it has
        // none.
        Make("Connector", tractor, "Connector");
        // These hitched models start hidden. The aliases OriginalPlowMachine → Plow and
        // OriginalSeederMachine → Seeder make the scripts show these models when a machine is
        // hitched.
        Make("Plow", tractor, "Plower").SetActive(false);
        Make("Seeder", tractor, "Seeder").SetActive(false);
        Make("Trolley", tractor, "Trolley").SetActive(false);

        var harvester = Make("Harvester", null, "Player2");
        harvester.AddComponent<Rigidbody>();
        harvester.AddComponent<RCC_CarControllerV3>();
        harvester.AddComponent<ProAboveDisplay>();
        var header = Make("WheatHeader", harvester);
        Make("Cutter", header).AddComponent<Cutter>();
        header.SetActive(false);

        // RCCCarCamera sits on a child, because SeederMachine looks for it with
        // GetComponentInChildren under the object tagged "RCC".
        var camera = Make("Camera", null, "RCC");
        camera.AddComponent<Camerarotate>();
        Make("CarCamera", camera).AddComponent<RCCCarCamera>();
        Make("FollowCamera", camera).AddComponent<SmoothFollow>();
        var civilian = Make("Civilian", null, "Civilian");
        civilian.AddComponent<Animation>();
        civilian.AddComponent<Character_Control>();
        Make("rccCanvas").AddComponent<Canvas>();

        // Tiles are named Tile0 to Tile343, each with a MeshRenderer and a PlowWork.
        for (int i = 0; i < 344; i++)
        {
            var tile = Make("Tile" + i);
            tile.AddComponent<MeshRenderer>();
            tile.AddComponent<PlowWork>();
        }
        // Each crop gets a parent object and stalks named, for example, Wheat0 to Wheat107, each
        // tagged with the crop name and given a Growth delay of 2.
        foreach (var (crop, stalks) in new[] { ("Wheat", 108), ("Corn", 441), ("Sunflower", 253) })
        {
            var field = Make(crop);
            for (int i = 0; i < stalks; i++) Make(crop + i, field, crop).AddComponent<Growth>().delaytime = 2;
            // The field is hidden only after its stalks are made. Awaken skips objects that are
            // not active in the hierarchy, so no stalk's Growth wakes until the field is shown.
            field.SetActive(false);
        }

        var plow = Make("Plow_copy");
        plow.AddComponent<ProAboveDisplay>();
        // The trigger lives on the child, so the loose plow's collider and its PlowMachine script
        // share one object.
        var hitch = Make("PlowMachine", plow);
        hitch.AddComponent<BoxCollider>();
        hitch.AddComponent<PlowMachine>();
        // ProAboveDisplay sits on the same object as the machine script, where SeederMachine's
        // GetComponentInParent finds it. The BoxCollider is what Unattach_btnclicked disables for
        // 8 seconds.
        foreach (var loose in new[] { "Seeder_copy", "WheatHeader_copy", "Trolley_copy" })
        {
            Make(loose).AddComponent<ProAboveDisplay>();
            named[loose].AddComponent<BoxCollider>();
        }
        // The indexer throws for a missing name, so these lines need the loop above to have made
        // all three objects.
        named["Seeder_copy"].AddComponent<SeederMachine>();
        named["WheatHeader_copy"].AddComponent<WheatHeader>();
        named["Trolley_copy"].AddComponent<AttachBarrow>();

        Make("Redspot").AddComponent<RedlightAlert>();
        Make("rocks0").AddComponent<MOveUp>();
        Make("rocks1").AddComponent<MOveUp>();
        Make("Bluelight").AddComponent<LastRound>();
        // Hidden only after their scripts are added. Awake waits until each object is shown.
        foreach (var hidden in new[] { "Redspot", "rocks0", "rocks1", "Bluelight" }) named[hidden].SetActive(false);

        Make("GameManager").AddComponent<GameManager>();
        Make("PauseMenu").AddComponent<PauseMenu>();
        var fuel = Make("FuelStation").AddComponent<FuelManagement>();
        // Wire fills only reference fields, so number fields are set here or keep their zero
        // defaults.
        fuel.FuelDelaytime = 2;
        fuel.FullAmount = 100;
        var market = Make("Market").AddComponent<MilkEggManagement>();
        market.Delaytime = 10;
        (market.Price_Chicken, market.Price_Cow, market.Price_Pig, market.Price_Goat, market.Price_SpecialChicken, market.Price_Peacock) = (50, 100, 150, 120, 200, 300);
        Make("Detector").AddComponent<Detector>();
        Make("ShowWay").AddComponent<ShowWay>();
        Make("BoardingZone").AddComponent<TractorPlay>();
        Make("Arrow").AddComponent<MeshRenderer>();
        named["Arrow"].AddComponent<Helper>().DistanceToHide = 10;
        Make("Road").AddComponent<MeshRenderer>();
        named["Road"].AddComponent<Scroll_Mapping>();
        Make("Wheel").AddComponent<TireRotation>();
        // The text is set before UICharacters is added, so the script finds it already filled.
        Make("Typewriter").AddComponent<Text>().text = "Plow the field";
        named["Typewriter"].AddComponent<UICharacters>();
        Make("Grass").AddComponent<Clearfield>();
        Make("StaticVariables").AddComponent<StaticVariables>();
    }

    /// <summary>Fills the script's empty public fields of objects, components and textures.</summary>
    static void Wire(MonoBehaviour script)
    {
        string type = script.GetType().Name;
        foreach (var field in script.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
        {
            Type part = field.FieldType.IsArray ? field.FieldType.GetElementType() : field.FieldType;
            // Fields already holding a value are skipped, for example a field Day set. Types other
            // than GameObject, Texture or a Component subclass are skipped too.
            if (field.GetValue(script) != null || part != typeof(GameObject) && part != typeof(Texture) && !part.IsSubclassOf(typeof(Component))) continue;
            // A script-specific alias wins over a field alias, which wins over the field name. For
            // example, SeederMachine.Unattach_btn resolves to "unattach_seeder", while Instruction
            // keeps its own name.
            string name = aliases.GetValueOrDefault(type + "." + field.Name) ?? aliases.GetValueOrDefault(field.Name) ?? field.Name;
            if (!field.FieldType.IsArray)
            {
                field.SetValue(script, Part(name, part));
                continue;
            }
            // A comma list gives exactly those entries: SeederMachine.Showpath becomes [Showpath2,
            // Showpath3], so its Showpath[0] is Showpath2. Any other array gets twelve entries,
            // for example Stars0 to Stars11.
            string[] names = name.Contains(',') ? name.Split(',') : Enumerable.Range(0, 12).Select(i => name + i).ToArray();
            var array = Array.CreateInstance(part, names.Length);
            for (int i = 0; i < names.Length; i++) array.SetValue(Part(names[i], part), i);
            field.SetValue(script, array);
        }
    }

    /// <summary>The object of that name, or a new hidden placeholder at a place of its own.</summary>
    static object Part(string name, Type type)
    {
        // Textures are new each time, so they are not shared like objects.
        if (type == typeof(Texture)) return new Texture { name = name };
        if (!named.TryGetValue(name, out var o))
        {
            o = Make(name);
            // Make has just added the object to named, so Count includes it. Each placeholder gets
            // its own x, one past the previous placeholder's.
            o.transform.position = new Vector3(named.Count, 0, 0);
            o.SetActive(false);
        }
        // A component field takes the existing component of that type on the named object, or adds
        // one, so two scripts asking for the same name and type share one component.
        return type == typeof(GameObject) ? o : o.GetComponent(type) ?? o.AddComponent(type);
    }
}
