// The start: a console program that does Unity's part. It builds the two scenes in code, as the
// editor would have laid them out, and hands the scripts frames, clicks and trigger entries read
// from standard input.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Host
{
    /// <summary>
    /// The PlayerPrefs keys printed on every status line; a key never set prints 0, since GetInt
    /// falls back to 0.
    /// </summary>
    static readonly string[] Prefs = { "LevelID", "BikeNumber", "SelectedBike", "Coins", "CoinsText", "Navigation", "Bike1", "Bike2", "Bike3" };

    public static void Main()
    {
        // A script that calls Application.Quit raises quitting, which ends the process with code 0
        // instead of waiting for more input.
        Application.quitting += () => Environment.Exit(0);
        Boot();
        // Prints the state once before any command, so the first command's changes can be read
        // against it.
        Status();
        string line;
        // Each input line is one command; the loop ends when standard input closes.
        while ((line = Console.ReadLine()) != null)
            Run(line);
    }

    /// <summary>Fills the build list and starts the main menu.</summary>
    public static void Boot()
    {
        // The list order gives the build indexes, mainmenu 0 and gameplay 1, which LoadSceneAsync
        // takes by number.
        SceneManager.buildList = new List<(string, Action)> { ("mainmenu", MainMenuScene), ("gameplay", GameplayScene) };
        SceneManager.LoadScene("mainmenu");
        // LoadScene only records the scene as pending, so the first frame builds the menu at its
        // end and the second runs Start and Update on the new objects.
        Engine.RunFrame(0.02f);
        Engine.RunFrame(0.02f);
    }

    public static void Run(string line)
    {
        // Runs of spaces count as one, and a blank line does nothing and prints nothing.
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0)
            return;
        // Names of the objects active before the command, compared with those after it to print
        // what appeared (+) and what vanished (-).
        var shown = Shown();
        try
        {
            switch (words[0])
            {
                case "frames":
                    // "frames N [seconds]" runs N frames of the given length, 0.02 by default; for
                    // example "frames 70 0.05" is 3.5 seconds at 20 frames a second.
                    for (int i = 0; i < int.Parse(words[1]); i++)
                        Engine.RunFrame(words.Length > 2 ? float.Parse(words[2]) : 0.02f);
                    break;
                case "enter":
                    // "enter NAME": the active Player-tagged object (the spawned bike clone) and
                    // the named active trigger each get OnTriggerEnter with the other's collider,
                    // bike first, so a script on either side can react; a missing object ends in a
                    // NullReferenceException that the catch below prints.
                    var bike = GameObject.FindGameObjectWithTag("Player");
                    var trigger = GameObject.Find(words[1]);
                    bike.SendMessage("OnTriggerEnter", trigger.GetComponent<Collider>(), SendMessageOptions.DontRequireReceiver);
                    trigger.SendMessage("OnTriggerEnter", bike.GetComponent<Collider>(), SendMessageOptions.DontRequireReceiver);
                    break;
                case "ad":
                    // Sets what the next rewarded video reports, e.g. "ad Skipped"; a name outside
                    // ShowResult throws and is printed.
                    Advertisement.result = Enum.Parse<ShowResult>(words[1]);
                    break;
                case "show":
                    // Searches all scene objects, inactive ones too, unlike GameObject.Find; an
                    // unknown name makes First throw InvalidOperationException.
                    Show(Engine.objects.First(o => o.name == words[1]));
                    break;
                default:
                    (GameObject.Find("MainMenu") ?? GameObject.Find("GameManager")).SendMessage(words[0]);
                    break;
            }
        }
        catch (Exception e)
        {
            // A failed command prints a one-line error, and the loop carries on with the next
            // line.
            Debug.LogError(e.GetType().Name + ": " + e.Message);
        }
        // Except works on distinct names, so when two objects share a name and only one of them
        // changes, no line is printed for it.
        foreach (var name in Shown().Except(shown))
            Console.WriteLine("+" + name);
        foreach (var name in shown.Except(Shown()))
            Console.WriteLine("-" + name);
        Status();
    }

    static List<string> Shown()
    {
        // Uses activeSelf, not activeInHierarchy, so an object under a hidden parent still counts
        // as shown.
        return Engine.objects.Where(o => o.activeSelf).Select(o => o.name).ToList();
    }

    static void Status()
    {
        // A null skybox prints as an empty value.
        Console.WriteLine($"scene={SceneManager.loadedScene} timeScale={Time.timeScale} quality={QualitySettings.GetQualityLevel()} skybox={RenderSettings.skybox?.name} "
            + string.Join(" ", Prefs.Select(key => key + "=" + PlayerPrefs.GetInt(key))));
    }

    static void Show(GameObject o)
    {
        Console.WriteLine($"{o.name}: active={o.activeSelf} position={o.transform.position} rotation={o.transform.rotation}"
            + Part("text", o.GetComponent<Text>()?.text) + Part("value", o.GetComponent<Slider>()?.value)
            + Part("interactable", o.GetComponent<Button>()?.interactable) + Part("enabled", o.GetComponent<AudioSource>()?.enabled));
    }

    static string Part(string label, object value)
    {
        // A component the object lacks gives null, so its part is left out of the line.
        return value == null ? "" : $" {label}={value}";
    }

    static GameObject Make(string name, bool active = true, GameObject parent = null)
    {
        // The GameObject constructor registers the object in Engine.objects, so everything made
        // here belongs to the scene being built.
        var o = new GameObject(name);
        o.SetActive(active);
        o.transform.parent = parent?.transform;
        return o;
    }

    /// <summary>Gives each GameObject field of the script an object of the field's name.</summary>
    static void MakeFields(object script, params string[] hidden)
    {
        // Only public GameObject fields are filled; each object takes its field's name, which is
        // how commands and tests find panels and buttons, and the names in hidden start inactive.
        foreach (var field in script.GetType().GetFields().Where(f => f.FieldType == typeof(GameObject)))
            field.SetValue(script, Make(field.Name, !hidden.Contains(field.Name)));
    }

    static void MainMenuScene()
    {
        var menu = Make("MainMenu").AddComponent<MainMenu>();
        MakeFields(menu, "LoadingPanel", "SettingsPanel", "ExitPanel", "GaragePanel", "SoundOffBtn", "TiltImage", "BuyButton", "PriceTagImg", "RoadForGarage");
        // The three garage bikes all start hidden.
        menu.Bikes = new[] { Make("Bike1", false), Make("Bike2", false), Make("Bike3", false) };
        menu.TiltBtn = Make("TiltBtn").AddComponent<Button>();
        menu.NavBtn = Make("NavBtn").AddComponent<Button>();
        menu.NavBtn.interactable = false;
        menu.CarPriceText = Make("CarPriceText").AddComponent<Text>();
        menu.CarPriceText.text = "0";
        menu.CoinsText = Make("CoinsText").AddComponent<Text>();
        var loading = Make("LiveLoading").AddComponent<LiveLoading>();
        loading.LoadingScreen = Make("LoadingScreen");
        // The slider is a child of LoadingScreen, so it counts as inactive in the hierarchy
        // whenever the screen is hidden.
        loading.Slider = Make("Slider", true, loading.LoadingScreen).AddComponent<Slider>();
        AdsAndSounds();
    }

    static void GameplayScene()
    {
        var game = Make("GameManager").AddComponent<GameManager>();
        MakeFields(game, "ClearPanel", "PausePanel", "FailedPanel", "SoundOffBtn");
        game.MainCamera.tag = "MainCamera";
        game.MainCamera.AddComponent<BikeCamera>();
        game.CoinsText = Make("CoinsText").AddComponent<Text>();
        // Level1 to Level18 start hidden, and Levels[i] holds Level(i+1).
        game.Levels = Enumerable.Range(1, 18).Select(i => Make("Level" + i, false)).ToArray();
        game.InstantiatePoints = Enumerable.Range(0, 18).Select(i => Make("Point" + (i + 1))).ToArray();
        // Point(i+1) sits at z = 100 * i, so a bike spawned at Point2 lands at z 100.
        for (int i = 0; i < 18; i++)
            game.InstantiatePoints[i].transform.position = new Vector3(0, 0, 100 * i);
        // The three bike prefabs; none of them is in the scene until it is instantiated.
        game.Bikes = Enumerable.Range(1, 3).Select(i => Bike("Bike" + i)).ToArray();
        game.Ist = new Material { name = "Ist" };
        game.Second = new Material { name = "Second" };
        game.Third = new Material { name = "Third" };
        // The skybox starts on the first material.
        RenderSettings.skybox = game.Ist;

        // Only the first level gets obstacles and checkpoints.
        var level = game.Levels[0];
        // Each trigger's dropped stones start hidden under the level.
        Trigger<LargeStone>("LargeStone", level).Pathar = Make("Pathar1", false, level);
        Trigger<Stones>("Stones", level).Pathar = Make("Pathar2", false, level);
        Trigger<Rock>("Rock", level).Rocks = Make("Rocks", false, level);
        var pendulum = Make("Pendulum", true, level).AddComponent<Pendulum>();
        pendulum.from = Make("PendulumFrom", true, level).transform;
        // The pendulum's two end rotations are -60 and 60 degrees about Z.
        pendulum.from.rotation = Quaternion.Euler(0, 0, -60);
        pendulum.to = Make("PendulumTo", true, level).transform;
        pendulum.to.rotation = Quaternion.Euler(0, 0, 60);
        Make("Rotate", true, level).AddComponent<Rotate>().Speed = 2;
        Make("RotateBlade", true, level).AddComponent<RotateBlade>().Speed = 2;
        Make("RotateHinge", true, level).AddComponent<RotateHinge>().Speed = 2;
        // Checkpoint1 sits at z 30 and Checkpoint2 at z 60, both tagged Spawn; Trigger<Collider>
        // returns the trigger's own collider rather than adding a second one.
        for (int i = 1; i <= 2; i++)
        {
            var checkpoint = Trigger<Collider>("Checkpoint" + i, level);
            checkpoint.gameObject.tag = "Spawn";
            checkpoint.transform.position = new Vector3(0, 0, 30 * i);
        }
        AdsAndSounds();
    }

    /// <summary>A bike prefab: kept out of the scene until GameManager instantiates it.</summary>
    static GameObject Bike(string name)
    {
        // The Player tag lets FindGameObjectWithTag find the clone, since Instantiate copies the
        // tag.
        var bike = new GameObject(name) { tag = "Player" };
        bike.AddComponent<Collider>();
        bike.AddComponent<BikeControl>();
        bike.AddComponent<Spawn>();
        // Taking the prefab out of Engine.objects keeps it from running frames or being found;
        // Instantiate copies its components into a clone that is registered.
        Engine.objects.Remove(bike);
        return bike;
    }

    static T Trigger<T>(string name, GameObject level) where T : Component, new()
    {
        var trigger = Make(name, true, level);
        var collider = trigger.AddComponent<Collider>();
        // When T is Collider, the collider just added is returned; otherwise T is added as a
        // second component.
        return collider as T ?? trigger.AddComponent<T>();
    }

    static void AdsAndSounds()
    {
        // These are made anew in each scene, since a scene load clears all objects.
        Make("Ads").AddComponent<adsJD>();
        Make("Sounds").AddComponent<AudioSource>();
    }
}
