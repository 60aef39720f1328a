/*
 * The start: does the Unity player's part. It builds the scenes "MainMenu" and "Scene01" in code, as
 * Unity would load them from scene files, with blank placeholder art and sound, loads "MainMenu",
 * then reads lines: a live button's name clicks it, "wait S" runs S seconds of frames. After each
 * line it prints the screen.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

// A button on screen; its name is the public method of target that it calls.
public class Button : Behaviour
{
    /// <summary>
    /// The MonoBehaviour whose public method Do invokes when this button is clicked; the method's
    /// name is the button's GameObject name, so a button named "Jump" calls target.Jump().
    /// </summary>
    public MonoBehaviour target;
}

public static class Play
{
    /// <summary>
    /// Every frame the loop runs lasts this long, so "wait 1" runs 60 frames.
    /// </summary>
    const float FrameTime = 1f / 60;

    /// <summary>
    /// args[0] is the data folder. The first screen is printed before any input is read, and Run
    /// then reads standard input until it ends or the game quits.
    /// </summary>
    public static void Main(string[] args)
    {
        Begin(args[0]);
        Console.Write(Screen());
        Run(Console.In);
    }

    /// <summary>
    /// Resets the shared static state (objects, quit flag, time scale) so Begin can be called again
    /// in the same process, as the tests do. It then registers the two scene builders, loads
    /// MainMenu and runs one frame, so Start reaches the menu's components before the first screen
    /// is printed.
    /// </summary>
    public static void Begin(string dataPath)
    {
        Application.persistentDataPath = Path.GetFullPath(dataPath);
        // Clearing here also removes objects kept by DontDestroyOnLoad, which LoadScene alone
        // would keep.
        Player.Objects.Clear();
        Player.Quitting = false;
        // An earlier run can leave the time scale at 0 after a pause or a crash, as the drive
        // tests check.
        Time.timeScale = 1f;
        Player.Scenes["MainMenu"] = MainMenu;
        Player.Scenes["Scene01"] = Scene01;
        SceneManager.LoadScene("MainMenu");
        Player.Frame(FrameTime);
    }

    public static void Run(TextReader input)
    {
        string line;
        // Quitting is checked before each read, so once Application.Quit runs, the lines after
        // Exit are never read or echoed.
        while (!Player.Quitting && (line = input.ReadLine()) != null)
        {
            Console.WriteLine("> " + line);
            // Trimming stops trailing spaces or a carriage return from spoiling the match with a
            // button name.
            Do(line.Trim());
            Console.Write(Screen());
        }
    }

    static void Do(string line)
    {
        // S is parsed with the invariant culture, so "1.1" means the same in any locale. The frame
        // count is S times 60, rounded: "wait 4.5" runs 270 frames, and 0 or a negative S runs
        // none.
        if (line.StartsWith("wait "))
        {
            for (int i = (int)Math.Round(float.Parse(line.Substring(5), CultureInfo.InvariantCulture) / FrameTime); i > 0; i--)
                Player.Frame(FrameTime);
            return;
        }
        // Only buttons active in the hierarchy count, so buttons on a hidden panel can't be
        // clicked. Where names repeat, as "Restart" does across panels, the first live one in
        // creation order wins.
        var button = Player.Live<Button>().FirstOrDefault(b => b.gameObject.name == line);
        if (button == null)
        {
            Console.WriteLine("no live button: " + line);
            return;
        }
        // The method is looked up by the clicked name and called with no arguments; if the target
        // has no public method of that name, GetMethod gives null and the call throws.
        button.target.GetType().GetMethod(line).Invoke(button.target, null);
        // One frame after the click lets Start and Update react before the screen is printed.
        Player.Frame(FrameTime);
    }

    public static string Screen()
    {
        var screen = new StringBuilder();
        // Each list follows the creation order of Player.Objects, which is why the tests can match
        // the screen text exactly.
        screen.AppendLine("texts: " + string.Join(" | ", Player.Live<Text>().Select(t => t.text)));
        screen.AppendLine("pictures: " + string.Join(" ", Player.Live<Image>().Select(i => i.sprite.name)));
        screen.AppendLine("buttons: " + string.Join(" ", Player.Live<Button>().Select(b => b.gameObject.name)));
        foreach (var music in Player.Live<AudioSource>().Where(a => a.isPlaying))
            screen.AppendLine("music: " + music.clip.name + (music.mute ? ", muted" : ", volume " + music.volume) + (music.loop ? ", looping" : ""));
        foreach (var car in Player.Live<PlayerMove>())
        {
            var p = car.transform.position;
            // Lists coins, obstacles and gaps in the 40 units ahead of the car, nearest first, and
            // leaves out anything lower than -5, such as a picked-up coin moved to -10. With the
            // car at z 10, the start road's coins at 15, 20 and 25 show, but the obstacle at 60
            // does not.
            var ahead = from o in Player.Objects
                        let q = o.transform.position
                        where o.activeInHierarchy && (o.name == "Coin" || o.name == "Lose" || o.name == "Gap") && q.z > p.z && q.z < p.z + 40 && q.y > -5
                        orderby q.z
                        select o.name + " in lane " + q.x + " at " + q.z;
            // Distance is the script's own z field, while lane and height come from the transform.
            screen.AppendLine($"car: lane {p.x}, height {p.y:0.00}, distance {car.z:0.0}, speed {car.speed}; ahead: " + string.Join(", ", ahead));
        }
        return screen.ToString();
    }

    /// <summary>
    /// The object is parented before localPosition is set, so x, y and z are relative to the parent
    /// when one is given.
    /// </summary>
    static GameObject Make(string name, GameObject parent = null, float x = 0, float y = 0, float z = 0)
    {
        var obj = new GameObject(name);
        if (parent != null)
            obj.transform.SetParent(parent.transform);
        obj.transform.localPosition = new Vector3(x, y, z);
        return obj;
    }

    // Gives every Sprite and AudioClip field a blank placeholder named after the field.
    static T Art<T>(T script)
    {
        // Only public fields of the static type T are filled.
        foreach (var field in typeof(T).GetFields().Where(f => f.FieldType == typeof(Sprite) || f.FieldType == typeof(AudioClip)))
        {
            var art = (UnityEngine.Object)Activator.CreateInstance(field.FieldType);
            // Naming each placeholder after its field is what makes the screen show "SoundOn" and
            // the console show "sound: SoundJump".
            art.name = field.Name;
            field.SetValue(script, art);
        }
        return script;
    }

    static GameObject AddButton(string name, MonoBehaviour target, GameObject parent = null)
    {
        var obj = Make(name, parent);
        obj.AddComponent<Button>().target = target;
        return obj;
    }

    /// <summary>
    /// The object is named after T, and a Text is added before T, so the label script has a Text
    /// beside it on the same object.
    /// </summary>
    static T Label<T>(GameObject parent = null) where T : Component, new()
    {
        var obj = Make(typeof(T).Name, parent);
        obj.AddComponent<Text>();
        return obj.AddComponent<T>();
    }

    // A hidden panel with a title and buttons.
    static GameObject Panel(string title, MonoBehaviour target, params string[] buttons)
    {
        var panel = Make(title);
        panel.AddComponent<Text>().text = title;
        foreach (var name in buttons)
            AddButton(name, target, panel);
        // The panel is hidden only after its buttons are added, so they stay unclickable until the
        // panel is shown.
        panel.SetActive(false);
        return panel;
    }

    /// <summary>
    /// LoadScene runs this builder while Player.Loading is set, so no Awake is sent until the whole
    /// scene exists.
    /// </summary>
    static void MainMenu()
    {
        var manager = Make("GameManager");
        manager.AddComponent<AudioSource>();
        Art(manager.AddComponent<GameManager>());
        Make("AdMob").AddComponent<AdMob>();

        var menu = Art(Make("MainMenuButtons").AddComponent<MainMenuButtons>());
        Label<CoinsAllText>();
        Label<MaxDistanceText>();
        menu.Car = Make("Car");
        menu.Car.AddComponent<Image>();
        menu.SoundButton = AddButton("SoundOffOn", menu);
        menu.SoundButton.AddComponent<Image>().sprite = menu.SoundOn;
        foreach (var name in new[] { "LoadLevel", "ShopOn", "AdminRecord", "AdminGold", "AdminCars", "Exit" })
            AddButton(name, menu);

        menu.Shop = Panel("SHOP", menu, "CarSelectLeft", "CarSelectRight", "ShopOff");
        Label<CarCostText>(menu.Shop);
        menu.Lock = Make("Lock", menu.Shop);
        // The lock picture is not a script field, so Art doesn't reach it and it is named here.
        menu.Lock.AddComponent<Image>().sprite = new Sprite { name = "Lock" };
        menu.Lock.SetActive(false);
        menu.BuyButton = AddButton("BuyCar", menu, menu.Shop);
    }

    static void Scene01()
    {
        var location = Make("LocationManager").AddComponent<LocationManager>();
        // A coin (kind 0) or an obstacle (kind 1) at each lane and z; the start road is fixed.
        Road(Make("StartRoad"), 100, 0, 0, 0, 15, 0, 0, 20, 0, 0, 25, 1, 0, 60);
        // Each row holds triples of kind, lane and z. The first row is a coin in lane -1 at 10, a
        // coin in lane -1 at 15 and an obstacle in lane 0 at 30.
        int[][] pieces =
        {
            new[] { 0, -1, 10, 0, -1, 15, 1, 0, 30 },
            new[] { 1, -1, 20, 1, 1, 20, 0, 0, 35 },
            new[] { 0, 1, 10, 1, -1, 25, 1, 0, 40 },
            new[] { 1, 0, 15, 0, 0, 30, 0, 0, 33 },
            new[] { 1, 1, 10, 1, 0, 35, 0, -1, 35 },
            new[] { 0, 0, 40 },
            new[] { 1, -1, 20, 1, 1, 20, 0, 0, 20 },
        };
        for (int i = 0; i < 7; i++)
            typeof(LocationManager).GetField("Part0" + (i + 1)).SetValue(location, Road(Make("Part0" + (i + 1), null, 0, 0, -500), 50, i == 5 ? 22 : 0, pieces[i]));
        // The waves sit 3 below the road, 500 apart.
        location.Wave1 = Make("Wave1", null, 0, -3, 0);
        location.Wave2 = Make("Wave2", null, 0, -3, 500);
        for (int i = 1; i <= 4; i++)
            typeof(LocationManager).GetField("Car0" + i).SetValue(location, Car(i));
        Make("Camera").AddComponent<CamMove>();

        var buttons = Make("CarButtonManager").AddComponent<CarButtonManager>();
        Label<DistanceText>();
        Label<CoinsText>();
        var picture = Make("CarImage");
        picture.AddComponent<Image>();
        Art(picture.AddComponent<CarImage>());
        foreach (var name in new[] { "MoveLeft", "MoveRight", "Jump", "PauseOn" })
            AddButton(name, buttons);
        buttons.PauseMenue = Panel("PAUSE", buttons, "PauseOff", "Restart", "MainMenu", "Exit");
        buttons.LoseScreen = Panel("YOU CRASHED", buttons, "Restart", "MainMenu");
        // Kept in a field and parented to the lose screen, so it shows only while that panel is
        // shown.
        buttons.WatchToPlayButton = AddButton("WatchToPlayFunc", buttons, buttons.LoseScreen);
        buttons.RecordScreen = Panel("NEW RECORD", buttons, "Restart", "MainMenu");
    }

    // Road from z 0 to length under the piece (its top at height 0), with a 6-long gap at gap
    // when gap is not 0, and the piece's coins and obstacles.
    static GameObject Road(GameObject piece, float length, float gap, params int[] things)
    {
        // With no gap, one ground box spans the whole length; with a gap, this first box ends
        // where the gap begins.
        Ground(piece, 0, gap > 0 ? gap : length);
        if (gap > 0)
        {
            Ground(piece, gap + 6, length);
            // The Gap marker has no collider; it only lets the screen list the gap ahead of the
            // car.
            Make("Gap", piece, 0, 0, gap);
        }
        for (int i = 0; i < things.Length; i += 3)
        {
            bool coin = things[i] == 0;
            // Things stand at height 0.5 on the road top. Obstacles are named "Lose", and only
            // coins get a Coins script.
            var thing = Make(coin ? "Coin" : "Lose", piece, things[i + 1], 0.5f, things[i + 2]);
            var box = thing.AddComponent<BoxCollider>();
            box.isTrigger = true;
            box.size = coin ? new Vector3(0.5f, 0.5f, 0.5f) : new Vector3(0.8f, 1, 0.5f);
            if (coin)
                thing.AddComponent<Coins>();
        }
        return piece;
    }

    static void Ground(GameObject piece, float from, float to)
    {
        var box = Make("Ground", piece).AddComponent<BoxCollider>();
        // The box spans heights -1 to 0, so its top is the road surface, and its width of 3 covers
        // lanes -1 to 1. From 0 to 22 gives a centre at 11 and a length of 22.
        box.center = new Vector3(0, -0.5f, (from + to) / 2);
        box.size = new Vector3(3, 1, to - from);
    }

    // A hidden car prefab: a 1-high box resting at 0.5, with a speed and two turning wheels.
    static GameObject Car(int number)
    {
        // At height 0.5, the 1-high box's bottom is at 0, resting on the road top.
        var car = Make("Car0" + number, null, 0, 0.5f, 0);
        car.AddComponent<Rigidbody>();
        car.AddComponent<BoxCollider>().size = new Vector3(0.8f, 1, 1);
        // The speed is 9 plus the car's number: Car01 gets 10 and Car04 gets 13.
        car.AddComponent<PlayerMove>().speed = 9 + number;
        Make("Wheel", car, 0, -0.3f, -0.3f).AddComponent<WheelRotation>();
        Make("Wheel", car, 0, -0.3f, 0.3f).AddComponent<WheelRotation>();
        // The prefab is hidden, so only Instantiate's copies are live.
        car.SetActive(false);
        return car;
    }
}
