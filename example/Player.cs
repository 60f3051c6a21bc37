// The start, in Unity's place: builds each scene's objects as its scene file would, calls Start and
// Update at 60 frames a second, and turns typed lines into NGUI's touch events.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Plays the game from lines read on standard input: click, press, release, key and wait.
/// </summary>
public class Player
{
    /// <summary>
    /// Every object of the current scene, in the order Add builds them, so a parent always comes
    /// before its children; Find, Describe, Wire and Send all search it in that order.
    /// </summary>
    public List<GameObject> objects = new List<GameObject>();
    /// <summary>
    /// Components whose Start has run; Load empties it so that a new scene's scripts are started
    /// again.
    /// </summary>
    HashSet<Component> started = new HashSet<Component>();

    /// <summary>
    /// The optional first argument is the scene to open, 0 if absent; the loop ends at end of input
    /// or once a script calls Application.Quit.
    /// </summary>
    public static void Main(string[] args)
    {
        var player = new Player(args.Length > 0 ? int.Parse(args[0]) : 0);
        string line;
        while (!Application.quit && (line = Console.ReadLine()) != null)
        {
            player.Run(line);
            Console.WriteLine(player.Describe());
        }
    }

    public Player(int scene)
    {
        // Application is static, so a quit set by an earlier Player, such as one in an earlier
        // test, must be undone here.
        Application.quit = false;
        Load(scene);
    }

    /// <summary>
    /// Returns null both for an unknown name and for a name whose objects are all hidden.
    /// </summary>
    public GameObject Find(string name)
    {
        return objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
    }

    public void Run(string line)
    {
        // Only lines of exactly two words get a verb; any other line falls through to the "not
        // understood" message, yet still runs one frame.
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        string verb = words.Length == 2 ? words[0] : "";
        var target = verb == "" ? null : Find(words[1]);
        int frames = 1;
        // The invariant culture makes "1.5" parse the same way whatever the machine's locale.
        if (verb == "wait" && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds))
        {
            // For example, "wait 1.4" gives 84 frames and "wait 0.001" rounds to 0, which is
            // raised to 1.
            frames = Math.Max(1, (int)Math.Round(seconds * 60));
        }
        else if (verb == "key" && Enum.TryParse(words[1], out KeyCode key))
        {
            // The key only counts as down for this line's single frame, because Frame clears the
            // set after Update.
            Input.pressed.Add(key);
        }
        else if (target != null && verb == "click")
        {
            // A shown target with no listener or no handler does nothing, and no message is
            // printed.
            target.GetComponent<UIEventListener>()?.onClick?.Invoke(target);
        }
        else if (target != null && (verb == "press" || verb == "release"))
        {
            target.GetComponent<UIEventListener>()?.onPress?.Invoke(target, verb == "press");
        }
        else
        {
            Console.WriteLine("Not shown, or not understood: " + line);
        }
        // Stops early if a frame quits the game.
        for (int i = 0; i < frames && !Application.quit; i++)
        {
            Frame();
        }
    }

    public string Describe()
    {
        // Output looks like: scene 2: GamePlay Car GameUI ScoreBar ScoreLabel "Score 3" ... | car
        // at (0.0, 0.0, 3.0).
        var text = "scene " + Application.loadedLevel + ":";
        foreach (var shown in objects.Where(o => o.activeInHierarchy))
        {
            var label = shown.GetComponent<UILabel>();
            text += " " + shown.name + (label != null ? " \"" + label.text + "\"" : "");
        }
        var car = Find("Car");
        return car != null ? text + " | car at " + car.transform.position : text;
    }

    /// <summary>
    /// Start comes before Update so that an object shown during the last frame is started before
    /// its first Update.
    /// </summary>
    void Frame()
    {
        Send("Start");
        Time.deltaTime = 1f / 60;
        Send("Update");
        Input.pressed.Clear();
        // A load that a script asks for is applied only after every Update of the frame has run;
        // clearing the request first keeps any request made by the new scene's Start for the next
        // frame.
        if (Application.levelToLoad is int level)
        {
            Application.levelToLoad = null;
            Load(level);
        }
    }

    void Load(int scene)
    {
        objects.Clear();
        started.Clear();
        Application.loadedLevel = scene;
        // Any number other than 0, 1 or 2 gives an empty scene.
        if (scene == 0)
        {
            Add("Loading").AddComponent<Loading>();
        }
        else if (scene == 1)
        {
            var menu = Add("MainMenu", null, true, "Play", "Settings", "Exit");
            // A hidden object also hides its children, so Find skips them until the parent is
            // shown.
            Add("SettingsMenu", null, false);
            Add("SelectionMenu", null, false);
            // Wire runs before the Send at the end of Load, so each script's Start already sees
            // its fields set.
            Wire(menu.AddComponent<MainMenu>());
        }
        else if (scene == 2)
        {
            var gamePlay = Add("GamePlay").AddComponent<GamePlay>();
            gamePlay.player = Add("Car");
            gamePlay.player.AddComponent<BaseController>().gamePlay = gamePlay;
            var ui = Add("GameUI");
            Add("ScoreBar", ui, true, "ScoreLabel");
            Add("TimeBar", ui, true, "TimeLabel");
            Add("OnScreen", ui, false, "Left", "Right");
            Add("Race", ui);
            Add("Brake", ui);
            Add("Pause", ui, false, "Resume", "PauseExit");
            Add("GameOverMenu", ui, false, "ReStart", "Share", "Exit", "LeaderBoard");
            Add("TotalScore", ui, false, "TotalScoreLabel");
            Wire(ui.AddComponent<GameUI>()).gamePlay = gamePlay;
        }
        // Sent only after every object exists and is wired.
        Send("Start");
    }

    GameObject Add(string name, GameObject parent = null, bool shown = true, params string[] children)
    {
        // Children are added right after their parent, and none of them gets children of its own
        // here.
        var added = new GameObject(name) { parent = parent, activeSelf = shown };
        objects.Add(added);
        foreach (var child in children)
        {
            Add(child, added);
        }
        return added;
    }

    // Sets each public field that names an object of the scene, as the scene file does; a label's
    // object holds a UILabel.
    T Wire<T>(T script)
    {
        // Only public fields of the static type T are read; a field whose name matches no object
        // keeps its value.
        foreach (var field in typeof(T).GetFields())
        {
            var found = objects.FirstOrDefault(o => o.name == field.Name);
            if (found != null)
            {
                // Each call adds a new UILabel to the matched object, and Describe later prints
                // that label's text.
                field.SetValue(script, field.FieldType == typeof(UILabel) ? found.AddComponent<UILabel>() : found);
            }
        }
        return script;
    }

    // Calls Start or Update on the behaviours of the shown objects; Start once each.
    void Send(string message)
    {
        // ToList takes a snapshot, so scripts can show or hide objects during the pass without
        // breaking it; a hidden object's scripts are not started until it is shown.
        foreach (var component in objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components).ToList())
        {
            // HashSet.Add returns false for a component already in the set, so Start runs once for
            // each component, while Update runs every time.
            if (message == "Update" || started.Add(component))
            {
                component.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(component, null);
            }
        }
    }
}
