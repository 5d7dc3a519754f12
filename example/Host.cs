using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Does Unity's part: builds the garage and GamePlay scenes as the editor would, runs frames, and
/// turns typed commands into button clicks and physics messages.
/// </summary>
public static class Host
{
    static readonly string[] cars = { "Dodge Challenger", "Audi", "McLaren", "Ferrari", "Ford GT", "FZR" };

    public static void Main()
    {
        Console.WriteLine(Open("Garage"));
        string line;
        while ((line = Console.ReadLine()) != null)
            Console.WriteLine(Run(line));
    }

    /// <summary>Loads the scene, runs one frame and returns the scene's line.</summary>
    public static string Open(string scene)
    {
        SceneManager.sceneLoaded = Build;
        SceneManager.LoadScene(scene);
        SceneManager.Frame(1 / 60f);
        return State();
    }

    static GameObject Make(string name, bool active = true, string tag = null)
    {
        var go = new GameObject(name);
        go.SetActive(active);
        if (tag != null)
        {
            go.tag = tag;
            go.AddComponent<Collider>();
        }
        return go;
    }

    /// <summary>Fills each GameObject field the script declares with an object of the field's name, and each Text field with a label.</summary>
    static void Wire(MonoBehaviour script, params string[] shown)
    {
        foreach (var field in script.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly))
            if (field.FieldType == typeof(GameObject))
                field.SetValue(script, Make(field.Name, shown.Contains(field.Name)));
            else if (field.FieldType == typeof(Text))
                field.SetValue(script, Make(field.Name).AddComponent<Text>());
    }

    /// <summary>Builds the named scene; "MainManu" has no script in this code and gets nothing.</summary>
    public static void Build(string scene)
    {
        if (scene == "Garage")
        {
            var garage = Make("VehicleManager").AddComponent<VehicleManager>();
            garage.Cars = cars.Select((name, i) => Make(name, i == 0)).ToArray();
            Wire(garage, "sound");
            garage.car2price = 100;
            garage.car3price = 200;
            garage.car4price = 300;
            garage.car5price = 400;
            garage.car6price = 500;
        }
        if (scene == "GamePlay")
        {
            var game = Make("GameManager").AddComponent<GameManager>();
            game.Tracks = new[] { Make("track1"), Make("track2") };
            game.Tracks[1].transform.position = new Vector3(0, 0, 1800);
            Wire(game);
            var to14 = Make("trigger to14", true, "to14");
            var to13 = Make("trigger to13", true, "to13");
            game.Cars = cars.Select(name =>
            {
                var car = Make(name, false);
                var driver = car.AddComponent<playerController>();
                driver.speed = 30;
                driver.lefter = 10;
                driver.righter = 10;
                var track = car.AddComponent<trackcontroller>();
                track.cube = to14;
                track.cube2 = to13;
                car.AddComponent<Rigidbody>();
                return car;
            }).ToArray();
            Make("coin1", true, "Bonus");
            Make("coin2", true, "Bonus");
            Make("truck", true, "Traffic");
        }
    }

    /// <summary>Carries out one command, runs one frame and returns the scene's line, or one line saying what is wrong.</summary>
    public static string Run(string line)
    {
        var words = line.Trim().Split(' ', 2);
        string command = words[0], arg = words.Length > 1 ? words[1].Trim() : "";
        if (!new[] { "click", "wait", "trigger", "hit" }.Contains(command))
            return "unknown command: " + line;
        if (arg == "")
            return command + " needs an argument";
        var active = SceneManager.objects.Where(o => o.activeSelf).ToList();
        if (command == "click")
        {
            var script = active.SelectMany(o => o.GetComponents<MonoBehaviour>())
                .FirstOrDefault(s => s.GetType().GetMethod(arg, BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly) != null);
            if (script == null)
                return "nothing active has " + arg;
            script.GetType().GetMethod(arg).Invoke(script, null);
        }
        else if (command == "wait")
        {
            if (!float.TryParse(arg, out var seconds))
                return "not a number of seconds: " + arg;
            for (int i = 0; i < Math.Round(seconds * 60); i++)
                SceneManager.Frame(1 / 60f);
        }
        else
        {
            var target = active.FirstOrDefault(o => o.CompareTag(arg));
            var car = active.FirstOrDefault(o => o.GetComponent<trackcontroller>() != null);
            if (target == null || car == null)
                return "no car is shown or nothing active is tagged " + arg;
            if (command == "trigger")
                car.SendMessage("OnTriggerEnter", target.GetComponent<Collider>());
            else
                car.SendMessage("OnCollisionEnter", new Collision { gameObject = target });
        }
        SceneManager.Frame(1 / 60f);
        return State();
    }

    /// <summary>The active objects by name, each with its position unless at the origin, and each Text's text.</summary>
    public static string State() => string.Join(", ", SceneManager.objects.Where(o => o.activeSelf).Select(o =>
        o.name + (o.transform.position.Equals(new Vector3()) ? "" : " " + o.transform.position)
        + (o.GetComponent<Text>() is Text label ? " \"" + label.text + "\"" : "")));
}
