// The start: plays the Unity engine's part. It registers the build's scenes in order, lays each
// one out in code as its scene file would hold it, loads Splash and turns typed commands into
// clicks, keys, time and movement.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Game
{
    /// <summary>
    /// Length of one frame in unscaled seconds; wait 1 runs 50 of them.
    /// </summary>
    public const float Step = 0.02f;

    public static void Main(string[] args)
    {
        Start(args);
        string line;
        // Stops when a script calls Application.Quit or input ends.
        while (!Application.quit && (line = Console.ReadLine()) != null)
        {
            // A malformed command, such as an unknown key or too few move parts, throws; its
            // message is printed and reading goes on.
            try { Do(line); }
            catch (Exception e) { Console.WriteLine(e.Message); }
        }
    }

    public static void Start(string[] args)
    {
        // Cleared so that a second call does not append every scene again.
        Engine.scenes.Clear();
        Engine.scenes.Add(("Splash", () => new GameObject("Splash", typeof(SplashScript))));
        // Level1 to Level20 take build indexes 1 to 20 and share one layout, so MainMenu is 21 and
        // LevelsScene 22; loading by number rests on this order.
        for (int i = 1; i <= 20; i++)
            Engine.scenes.Add(("Level" + i, Level));
        Engine.scenes.Add(("MainMenu", MainMenu));
        // An argument of exactly 10 picks LevelsSceneScripts with ten buttons, otherwise
        // LevelsSceneScript with twenty.
        bool ten = args.Contains("10");
        Engine.scenes.Add(("LevelsScene", () => LevelsScene(ten ? typeof(LevelsSceneScripts) : typeof(LevelsSceneScript), ten ? 10 : 20)));
        // LoadLevel only records the index; Engine.Load lays Splash out and runs Awake and Start.
        Application.LoadLevel("Splash");
        Engine.Load();
    }

    public static void Do(string line)
    {
        // Only the first space splits: move Car1 1 2 3 gives command move and arg Car1 1 2 3; an
        // empty line reaches the help text.
        string[] w = line.Trim().Split(' ', 2);
        string arg = w.Length > 1 ? w[1].Trim() : "";
        switch (w[0])
        {
            case "click":
                // Takes the first active object of that name with a Button, so buttons in hidden
                // panels are not found, and ignores one that is not interactable; onClick runs
                // without a frame, so a scene it asks for loads at the end of the next key, wait
                // or move.
                GameObject b = Engine.objects.Find(o => o.name == arg && o.activeInHierarchy && o.GetComponent<Button>() != null);
                if (b == null)
                    Console.WriteLine("No active button " + arg);
                else if (b.GetComponent<Button>().interactable)
                    b.GetComponent<Button>().onClick();
                break;
            case "key":
                // The key is held for one frame only.
                Engine.Frame(Step, Enum.Parse<KeyCode>(arg, true));
                break;
            case "wait":
                // Rounding to whole frames: wait 0.5 runs 25 and wait 0.005 none; Time.timeScale
                // scales deltaTime, not the count, so at scale 0 frames run but the clock stands
                // still.
                for (int n = (int)Math.Round(float.Parse(arg, CultureInfo.InvariantCulture) / Step); n > 0; n--)
                    Engine.Frame(Step);
                break;
            case "move":
                string[] p = arg.Split(' ', StringSplitOptions.RemoveEmptyEntries);
                GameObject moved = GameObject.Find(p[0]);
                if (moved == null)
                {
                    Console.WriteLine("No active object " + p[0]);
                    break;
                }
                // World coordinates; the frame afterwards lets Contacts report triggers at the new
                // place.
                moved.transform.position = V(float.Parse(p[1], CultureInfo.InvariantCulture),
                    float.Parse(p[2], CultureInfo.InvariantCulture), float.Parse(p[3], CultureInfo.InvariantCulture));
                Engine.Frame(Step);
                break;
            case "look":
                Look();
                break;
            default:
                Console.WriteLine("Commands: click NAME, key NAME, wait SECONDS, move NAME X Y Z, look");
                break;
        }
    }

    static void Look()
    {
        var active = Engine.objects.Where(o => o.activeInHierarchy).ToList();
        Console.WriteLine(FormattableString.Invariant($"Scene {Application.loadedLevelName}, time scale {Time.timeScale}, volume {AudioListener.volume}"));
        Console.WriteLine("Objects: " + string.Join(", ", active.Select(o => o.name + " " + o.transform.position)));
        foreach (Text t in active.Select(o => o.GetComponent<Text>()).Where(t => t != null))
            Console.WriteLine("Text " + t.name + ": " + t.text);
        // The null-conditional yields null where there is no Button, which == true drops.
        Console.WriteLine("Buttons: " + string.Join(", ", active.Where(o => o.GetComponent<Button>()?.interactable == true).Select(o => o.name)));
        Console.WriteLine("Saved: " + string.Join(", ", PlayerPrefs.ints.Select(p => p.Key + "=" + p.Value)));
    }

    static Vector3 V(float x, float y, float z) => new Vector3(x, y, z);

    static GameObject Child(string name, Transform parent, params Type[] components)
    {
        var o = new GameObject(name, components);
        o.transform.parent = parent;
        return o;
    }

    // A box collider of the given size, or the object's own CharacterController, placed at p.
    static GameObject Box(GameObject o, Vector3 p, Vector3 size, bool trigger = false)
    {
        // A CharacterController is a Collider, so it is reused rather than joined by a second box.
        Collider c = o.GetComponent<Collider>() ?? o.AddComponent<Collider>();
        c.size = size;
        c.isTrigger = trigger;
        return At(o, p);
    }

    static GameObject At(GameObject o, Vector3 p)
    {
        o.transform.position = p;
        return o;
    }

    // Each button is "Name:Method" or "Name:Method:argument", wired as the Inspector's onClick.
    static GameObject Panel(string name, Transform parent, Component target, params string[] buttons)
    {
        GameObject panel = Child(name, parent);
        // The method is looked up by name on the target's type at click time, public only, with
        // the strings after the second colon as its arguments; a missing method fails only when
        // clicked.
        foreach (string[] b in buttons.Select(b => b.Split(':')))
            Child(b[0], panel.transform, typeof(Button)).GetComponent<Button>().onClick =
                () => target.GetType().GetMethod(b[1]).Invoke(target, b.Skip(2).ToArray());
        return panel;
    }

    /// <summary>
    /// Direct children only; an unknown name gives null and GetComponent throws.
    /// </summary>
    static Button Find(GameObject panel, string name) => panel.transform.FindChild(name).GetComponent<Button>();

    static void MainMenu()
    {
        Panel("Menu", null, new GameObject("MainMenu", typeof(MainMenu)).GetComponent<MainMenu>(),
            "Play:PlayBtn", "RateUs:RateUs", "MoreFun:MoreFun", "Exit:Exit");
        new GameObject("Admob", typeof(AdmobAds)) { tag = "Admob" };
    }

    static void LevelsScene(Type script, int count)
    {
        // The script type varies, so levels and Loading are bound by name at run time and both
        // script types must have them.
        dynamic s = new GameObject("LevelsScene").AddComponent(script);
        GameObject panel = Panel("Levels", null, (Component)s, Enumerable.Range(1, count).Select(i => "Level" + i + ":Level" + i)
            .Append("Back:Back").ToArray());
        // levels[i - 1] holds the button of Level i.
        GameObject[] levels = Enumerable.Range(1, count).Select(i => panel.transform.FindChild("Level" + i).gameObject).ToArray();
        foreach (GameObject level in levels)
        {
            level.GetComponent<Button>().interactable = false;
            Child("Lock", level.transform, typeof(Image));
        }
        s.levels = levels;
        s.Loading = Child("Loading", null);
        s.Loading.SetActive(false);
    }

    static void Level()
    {
        var canvas = new GameObject("RCCCanvas", typeof(GameStates), typeof(timerscript), typeof(GamePlayButtons));
        Transform c = canvas.transform;
        var ui = canvas.GetComponent<GamePlayButtons>();
        var states = canvas.GetComponent<GameStates>();
        var timer = canvas.GetComponent<timerscript>();
        // A disabled behaviour gets no Start or Update from the Engine until enabled.
        timer.enabled = false;
        timer.time = 120;
        timer.timetext = Child("Timer", c, typeof(Text)).GetComponent<Text>();
        Panel("Top", c, ui, "Pause:PauseBtn", "Sounds:SoundsBtn", "Control:ControlBtn");
        ui.PopUp = Panel("PopUp", c, ui, "OK:OKBtn", "OK2:OK2Btn");
        ui.PausePanel = Panel("PausePanel", c, ui, "Resume:ResumeBtn", "Replay:ReplayBtn", "MainMenu:MainMenuBtn");
        ui.SoundsPanel = Panel("SoundsPanel", c, ui, "SoundFull:SoundFullBtn", "SoundSlow:SoundSlowBtn", "SoundOff:SoundOffBtn", "BackSounds:BackBtnSounds");
        // Each calls button with its own string, such as steering.
        ui.ControlPanel = Panel("ControlPanel", c, ui, "Steering:button:steering", "Tilt:button:tilt", "LftRigjtBtns:button:LftRigjtBtns", "BackControl:BackBtnControl");
        states.LevelCompPanel = Panel("LevelComplete", c, ui, "Next:NextBtn", "MainMenu:MainMenuBtn");
        states.LevelFailPanel = Panel("LevelFail", c, ui, "Replay:ReplayBtn", "MainMenu:MainMenuBtn");
        ui.Loading = Child("Loading", c);
        // Until shown, their buttons cannot be clicked.
        foreach (GameObject hidden in new[] { ui.PopUp, ui.PausePanel, ui.SoundsPanel, ui.ControlPanel, states.LevelCompPanel, states.LevelFailPanel, ui.Loading })
            hidden.SetActive(false);
        ui.SoundFull = Find(ui.SoundsPanel, "SoundFull");
        ui.SoundSlow = Find(ui.SoundsPanel, "SoundSlow");
        ui.SoundOff = Find(ui.SoundsPanel, "SoundOff");
        ui.Steering = Find(ui.ControlPanel, "Steering");
        ui.Tilt = Find(ui.ControlPanel, "Tilt");
        ui.Button = Find(ui.ControlPanel, "LftRigjtBtns");
        ui.Map = new GameObject("Map", typeof(MapCanvasController));
        new GameObject("RCCMainCamera", typeof(RCCCarCamera));
        foreach (string sound in new[] { "Sound", "GamePlay", "Coin", "Coin1", "SuccessSound", "Crash" })
            new GameObject(sound, typeof(AudioSource));
        new GameObject("Admob", typeof(AdmobAds)) { tag = "Admob" };

        // A new 2 by 1 by 4 Collider at (0, 1, 0) spans x from -1 to 1 and z from -2 to 2; its
        // Rigidbody makes it a mover for Contacts.
        GameObject car = Box(new GameObject("Car1", typeof(Rigidbody), typeof(RCCCarControllerV2), typeof(TestLoopLogicSript), typeof(TruckCols)) { tag = "Player" },
            V(0, 1, 0), V(2, 1, 4));
        // Inactive, it gets no Awake, Start, Update or contacts until activated.
        car.SetActive(false);
        ui.Car1 = car;
        ui.carScript = car.GetComponent<RCCCarControllerV2>();
        // Goal i stands at z = 20 (i + 1): Dest1 at 20, Dest2 at 40, FinalDest at 60, each a
        // 4-unit trigger.
        car.GetComponent<TestLoopLogicSript>().Destinations = new[] { ("Dest1", "Dest"), ("Dest2", "Dest"), ("FinalDest", "FinalDest") }
            .Select((d, i) => Box(new GameObject(d.Item1, typeof(MapMarker)) { tag = d.Item2 }, V(0, 1, 20 * (i + 1)), V(4, 4, 4), true)).ToArray();

        Child("Cylinder", Box(new GameObject("StopingPoint") { tag = "StopingPoint" }, V(20, 1, 0), V(4, 4, 4), true).transform);
        Box(new GameObject("Water", typeof(AudioSource)) { tag = "Water" }, V(-20, 0.5f, 0), V(10, 1, 10), true);
        Box(new GameObject("Hurdle") { tag = "Hurdles" }, V(0, 1, -10), V(4, 2, 1));
        GameObject man = Box(new GameObject("Passenger", typeof(Rigidbody), typeof(Animation), typeof(ObjectsCols)) { tag = "Passenger" },
            V(10, 3, 10), V(1, 2, 1));
        // One clip named Die serves both ObjectsCols.Die and the Animation, so Play("Die") returns
        // true.
        man.GetComponent<ObjectsCols>().Die = man.GetComponent<Animation>().clip = new AnimationClip { name = "Die" };

        // The environment is a prefab: it stays out of the scene until InstEnv clones it.
        var env = new GameObject("Environment");
        Box(Child("Terrain", env.transform), V(0, 0, 0), V(400, 1, 400));
        Box(Child("road", env.transform), V(0, 0, 0), V(8, 1, 400));
        // Removed from the list, the environment and its children take no part in frames, Find or
        // physics, while clones made through Instantiate join the list as new objects.
        Engine.objects.RemoveAll(o => o.transform.root == env.transform);
        var spawn = new GameObject("EnvironmentSpawn", typeof(InstEnv));
        spawn.transform.position = V(0, -0.5f, 0);
        spawn.GetComponent<InstEnv>().Environment = env;

        // Box reuses the CharacterController, sized 2 by 1 by 4 at (40, 1, -40).
        GameObject traffic = Box(new GameObject("TrafficCar", typeof(CharacterController), typeof(Traffic)) { tag = "Traffic" },
            V(40, 1, -40), V(2, 1, 4));
        var drive = traffic.GetComponent<Traffic>();
        // The stand-in's CharacterController has no ground to stand on, so this flat road has no gravity.
        drive.gravity = 0;
        // A 20-unit square whose first point is the car's start.
        drive.wayPoints = new[] { V(40, 1, -40), V(60, 1, -40), V(60, 1, -20), V(40, 1, -20) }
            .Select((p, i) => At(new GameObject("WayPoint" + (i + 1)), p).transform).ToArray();
        // Three ray origins across the car's front, inside its own box.
        Transform[] rays = Enumerable.Range(0, 3).Select(i => At(Child("Ray" + (i + 1), traffic.transform), V(40 + 0.8f * (i - 1), 1, -38.1f)).transform).ToArray();
        drive.raycastTransform1 = rays[0];
        drive.raycastTransform2 = rays[1];
        drive.raycastTransform3 = rays[2];
        drive.tyres = new[] { "TyreFront", "TyreBack" }.Select(n => Child(n, traffic.transform, typeof(RotateTyre)).GetComponent<RotateTyre>()).ToArray();
    }
}
