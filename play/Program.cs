// The start: it does the engine's part. It builds the two scenes in code, runs frames, and turns
// typed lines into waits, button clicks and contacts, printing the screen after each one.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
    /// <summary>
    /// Name of the scene last built, set by Begin when Engine.Frame runs the builder, one frame
    /// after SceneManager.LoadScene; Do and Screen branch on it.
    /// </summary>
    public static string Scene;
    /// <summary>
    /// Object whose scripts receive every click: Click sends the button's name to it as a message,
    /// so button objects hold no handler.
    /// </summary>
    static GameObject script;
    static readonly List<GameObject> buttons = new List<GameObject>(), panels = new List<GameObject>();
    static bool quit;

    public static void Main()
    {
        // Subscribed before the first frame, so a quit raised during any later frame ends the read
        // loop and makes Do skip its closing frame.
        Application.quitting += () => quit = true;
        Start();
        for (string line; !quit && (line = Console.ReadLine()) != null;)
            Do(line);
    }

    public static void Start()
    {
        // Builders must be registered before the first frame: LoadScene only queues the name, and
        // Engine.Frame looks it up in builders, throwing KeyNotFoundException for an unregistered
        // one.
        Engine.builders["MainMenu"] = MainMenu;
        Engine.builders["Scene01"] = Scene01;
        SceneManager.LoadScene("MainMenu");
        Engine.Frame(1 / 60f);
        Console.WriteLine(Screen());
    }

    public static void Do(string line)
    {
        var words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return;
        // wait and hit read a second word and throw IndexOutOfRangeException without one; the
        // invariant culture always reads 2.5 with a dot, and any unmatched word is taken as a
        // button name.
        if (words[0] == "wait")
            Wait(float.Parse(words[1], CultureInfo.InvariantCulture));
        else if ((words[0] == "hit" || words[0] == "fall") && Scene != "Scene01")
            Console.WriteLine("There is no car in this scene.");
        else if (words[0] == "hit")
            Hit(words[1]);
        else if (words[0] == "fall")
            Fall();
        else
            Click(words[0]);
        if (quit) return;
        // Every command gets one more frame after its own effect, so "wait 1" advances 61 frames
        // in all.
        Engine.Frame(1 / 60f);
        Console.WriteLine(Screen());
    }

    public static void Wait(float seconds)
    {
        // Frames of 1/60 s, rounded to the nearest count: 0.5 gives 30 frames, 0.005 gives
        // Math.Round(0.3) = 0.
        for (int i = 0; i < (int)Math.Round(seconds * 60); i++)
            Engine.Frame(1 / 60f);
    }

    public static void Click(string name)
    {
        // Only a button shown through its whole parent chain counts, so one inside a hidden panel
        // is refused; Restart and MainMenu exist under three panels, and any shown copy suffices.
        var button = buttons.Find(b => b.name == name && b.activeInHierarchy);
        if (button == null) Console.WriteLine($"No shown button {name}.");
        else script.SendMessage(name);
    }

    public static void Hit(string name)
    {
        if (Time.timeScale == 0)
        {
            Console.WriteLine("Time stands still: no contact.");
            return;
        }
        var car = Car().transform.position;
        // Nearest shown Collider of that name by squared distance: with the car at (0, 0.5, 0), a
        // coin at (0, 0.5, 10) scores 100 and one at (1, 0.5, 20) scores 401, so the first wins;
        // ties keep list order.
        var target = Engine.objects.Where(o => o.name == name && o.activeInHierarchy && o.GetComponent<Collider>() != null)
            .OrderBy(o => Math.Pow(o.transform.position.x - car.x, 2) + Math.Pow(o.transform.position.y - car.y, 2) + Math.Pow(o.transform.position.z - car.z, 2))
            .FirstOrDefault();
        if (target == null) Console.WriteLine($"Nothing named {name} to hit.");
        else Car().SendMessage("OnTriggerEnter", target.GetComponent<Collider>());
    }

    public static void Fall()
    {
        // Only drops the car's height to 0, keeping lane and distance; its scripts see it in the
        // frame Do runs next.
        var p = Car().transform.position;
        Car().transform.position = new Vector3(p.x, 0, p.z);
    }

    static GameObject Car() => PlayerMove.Instance.gameObject;

    static string Screen()
    {
        // Lines run: title, shown buttons, every shown Text, every shown Image with its sprite
        // name, shown panels, then the car in Scene01, objects in creation order.
        var shown = Engine.objects.Where(o => o.activeInHierarchy).ToList();
        var lines = new List<string>
        {
            $"== {Scene} ==",
            "buttons: " + string.Join(" ", buttons.Where(b => b.activeInHierarchy).Select(b => b.name)),
        };
        lines.AddRange(shown.Where(o => o.GetComponent<Text>() != null).Select(o => $"{o.name}: {o.GetComponent<Text>().text}"));
        lines.AddRange(shown.Where(o => o.GetComponent<Image>() != null).Select(o => $"{o.name} image: {o.GetComponent<Image>().sprite?.name}"));
        if (panels.Any(p => p.activeInHierarchy))
            lines.Add("panels: " + string.Join(" ", panels.Where(p => p.activeInHierarchy).Select(p => p.name)));
        if (Scene == "Scene01")
        {
            var p = PlayerMove.Instance.transform.position;
            // 0.## prints at most two decimals and drops trailing zeros: 1.756 gives 1.76, 5 gives
            // 5.
            lines.Add(FormattableString.Invariant(
                $"car: x {p.x:0.##} y {p.y:0.##} z {p.z:0.##}, vertical velocity {PlayerMove.Instance.GetComponent<Rigidbody>().velocity.y:0.##}, speed {PlayerMove.Instance.speed:0.##}"));
        }
        return string.Join(Environment.NewLine, lines);
    }

    /// <summary>
    /// Every GameObject adds itself to Engine.objects when made, and Awake, Start and Update run in
    /// that creation order, so GameManager's scripts come first.
    /// </summary>
    static void MainMenu()
    {
        Begin("MainMenu");
        var manager = Make("GameManager").AddComponent<GameManager>();
        manager.gameObject.AddComponent<AudioSource>();
        manager.back_sound = Clip("back_sound");
        manager.SoundCoin = Clip("SoundCoin");
        manager.SoundGlass = Clip("SoundGlass");
        manager.SoundVictory = Clip("SoundVictory");
        manager.SoundClick = Clip("SoundClick");
        manager.SoundJump = Clip("SoundJump");
        Make("AdMob").AddComponent<AdMob>();

        var menu = Make("MainMenuButtons").AddComponent<MainMenuButtons>();
        // Clicks here call the MainMenuButtons method named like the button; a name with no such
        // method does nothing.
        script = menu.gameObject;
        Label<CoinsAllText>("CoinsAllText");
        Label<MaxDistanceText>("MaxDistanceText");
        menu.Car = Make("Car");
        menu.Car.AddComponent<Image>();
        foreach (var name in new[] { "LoadLevel", "ShopOn", "SoundOffOn", "Exit", "AdminRecord", "AdminCars", "AdminGold" })
            Button(name);
        menu.SoundOn = Picture("SoundOn");
        menu.SoundOff = Picture("SoundOff");
        menu.SoundButton = buttons.Find(b => b.name == "SoundOffOn");
        menu.SoundButton.AddComponent<Image>().sprite = menu.SoundOn;
        menu.Car01 = Picture("Car01");
        menu.Car02 = Picture("Car02");
        menu.Car03 = Picture("Car03");

        menu.Shop = Panel("Shop");
        Label<CarCostText>("CarCostText", menu.Shop);
        menu.Lock = Make("Lock", menu.Shop);
        menu.Lock.AddComponent<Image>().sprite = Picture("Lock");
        // Lock and BuyCar are hidden on their own too, so opening the Shop keeps them out of sight
        // until a script shows them.
        menu.Lock.SetActive(false);
        menu.BuyButton = Button("BuyCar", menu.Shop);
        menu.BuyButton.SetActive(false);
        foreach (var name in new[] { "CarSelectLeft", "CarSelectRight", "ShopOff" })
            Button(name, menu.Shop);
    }

    static void Scene01()
    {
        Begin("Scene01");
        var location = Make("LocationManager").AddComponent<LocationManager>();
        location.Part01 = Make("Part01");
        location.Part02 = Make("Part02");
        location.Part03 = Make("Part03");
        location.Part04 = Make("Part04");
        location.Part05 = Make("Part05");
        location.Part06 = Make("Part06");
        location.Part07 = Make("Part07");
        location.Wave1 = Make("Wave1");
        location.Wave2 = Make("Wave2");
        location.Car01 = Prefab("Car01", 5);
        location.Car02 = Prefab("Car02", 6);
        location.Car03 = Prefab("Car03", 7);
        Make("Camera").AddComponent<CamMove>();

        var manager = Make("CarButtonManager").AddComponent<CarButtonManager>();
        script = manager.gameObject;
        Label<DistanceText>("DistanceText");
        Label<CoinsText>("CoinsText");
        var image = Make("CarImage");
        image.AddComponent<Image>();
        var car = image.AddComponent<CarImage>();
        car.Car01 = Picture("Car01");
        car.Car02 = Picture("Car02");
        car.Car03 = Picture("Car03");

        var ship = Make("Ship");
        ship.transform.position = new Vector3(0, 1, 60);
        ship.AddComponent<Rigidbody>();
        ship.AddComponent<ShipMove>();
        Make("Wheel").AddComponent<WheelRotation>();
        for (int i = 1; i <= 10; i++)
        {
            var coin = Make("Coin");
            // Coins and Lose obstacles alternate lanes: i = 1 puts a coin at x 0, z 10 and a Lose
            // at x 0, z 15; i = 2 a coin at x 1, z 20 and a Lose at x -1, z 25.
            coin.transform.position = new Vector3(i % 3 - 1, 0.5f, i * 10);
            coin.AddComponent<Coins>();
            coin.AddComponent<Collider>();
            var obstacle = Make("Lose");
            obstacle.transform.position = new Vector3(1 - i % 3, 0.5f, i * 10 + 5);
            obstacle.AddComponent<Collider>();
        }

        foreach (var name in new[] { "MoveLeft", "MoveRight", "Jump", "PauseOn" })
            Button(name);
        manager.PauseMenue = Panel("PauseMenue");
        foreach (var name in new[] { "PauseOff", "Restart", "MainMenu", "Exit" })
            Button(name, manager.PauseMenue);
        manager.LoseScreen = Panel("LoseScreen");
        manager.RecordScreen = Panel("RecordScreen");
        foreach (var panel in new[] { manager.LoseScreen, manager.RecordScreen })
        {
            Button("Restart", panel);
            Button("MainMenu", panel);
        }
    }

    static void Begin(string scene)
    {
        Scene = scene;
        buttons.Clear();
        panels.Clear();
    }

    static GameObject Make(string name, GameObject parent = null)
    {
        var o = new GameObject(name);
        o.transform.parent = parent?.transform;
        return o;
    }

    static void Label<T>(string name, GameObject parent = null) where T : Component, new()
    {
        var o = Make(name, parent);
        o.AddComponent<Text>();
        o.AddComponent<T>();
    }

    static GameObject Button(string name, GameObject parent = null)
    {
        var b = Make(name, parent);
        buttons.Add(b);
        return b;
    }

    static GameObject Panel(string name)
    {
        var p = Make(name);
        p.SetActive(false);
        panels.Add(p);
        return p;
    }

    /// <summary>
    /// Make registers every object, so removing the car leaves it out of the frames: its PlayerMove
    /// gets no Awake, Start or Update, and Screen and Hit ignore it until Instantiate makes a live
    /// copy.
    /// </summary>
    static GameObject Prefab(string name, float speed)
    {
        var car = Make(name);
        Engine.objects.Remove(car);
        car.transform.position = new Vector3(0, 0.5f, 0);
        car.AddComponent<Rigidbody>();
        car.AddComponent<Collider>();
        car.AddComponent<PlayerMove>().speed = speed;
        return car;
    }

    static AudioClip Clip(string name) => new AudioClip { name = name };

    static Sprite Picture(string name) => new Sprite { name = name };
}
