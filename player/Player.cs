// The host program: starts the game from Preload, as Unity's player does, and plays it by commands read one a line.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Player
{
    /// <summary>
    /// Every report the host makes (scene loads, quit, Look's listing and complaints about
    /// commands) is written here; it starts as the console's output.
    /// </summary>
    public static TextWriter output = Console.Out;
    /// <summary>
    /// Name of the scene last built, kept by the loaded callback set in Start and printed by Look.
    /// </summary>
    public static string scene;

    /// <summary>
    /// Runs Start, then hands each input line to Do until input ends or the game has asked to quit.
    /// </summary>
    public static void Main()
    {
        Start();
        string line;
        while (!Application.quitting && (line = Console.ReadLine()) != null) Do(line);
    }

    public static void Start()
    {
        // Reset also empties the scene table and the asset registry, so it must come before
        // Scenes.Register, and it drops the loaded callback, which is therefore set again after
        // it.
        Engine.Reset();
        FadeUtility.incoming = false;
        // Set before Preload is loaded, so the first scene is reported too.
        Engine.loaded = name =>
        {
            scene = name;
            output.WriteLine("scene " + name);
        };
        Scenes.Register();
        Engine.Load("Preload");
        // One frame gives Preload's behaviours their Start and Update; a scene change they ask for
        // is built at the end of that frame.
        Wait(1);
    }

    public static GameObject Find(string name)
    {
        // With duplicate names the first active object in play order wins, parents before
        // children; null when none matches.
        return Engine.InPlay().FirstOrDefault(g => g.name == name);
    }

    public static void Do(string line)
    {
        // Empty entries are dropped, so runs of spaces don't matter; words past those a command
        // reads are ignored.
        string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        string arg = w.Length > 1 ? w[1] : "";
        if (w.Length == 0 || Application.quitting) return;
        switch (w[0])
        {
            case "wait":
                // A missing or unreadable count runs one frame; zero or a negative count runs
                // none.
                Wait(w.Length > 1 && int.TryParse(arg, out int n) ? n : 1);
                break;
            case "point":
                GameObject g = Find(arg);
                if (g == null)
                {
                    output.WriteLine("no object named " + arg);
                    return;
                }
                // Puts the pointer on the object as the main camera sees it, then runs a frame so
                // scripts can read it.
                Input.mousePosition = Camera.main.WorldToScreenPoint(g.transform.position);
                Wait(1);
                break;
            case "press":
            case "release":
                // The button state holds across frames; GetMouseButtonDown is true only in the
                // first frame after a press, which the one frame here provides.
                Input.button = w[0] == "press";
                Wait(1);
                break;
            case "click":
                // Press and release each run their own frame, so a click gives one frame down,
                // then one up.
                Do("press");
                Do("release");
                break;
            case "key":
                if (!Enum.TryParse(arg, out KeyCode key))
                {
                    output.WriteLine("no key named " + arg);
                    return;
                }
                // Keys are cleared at the end of every frame, so the key counts as pressed for
                // exactly the next frame.
                Input.keysDown.Add(key);
                Wait(1);
                break;
            case "axis":
                // The value stays until changed and no frame runs; it is read with the invariant
                // culture, so "axis Horizontal -0.5" works on any machine, and a missing or bad
                // number sets 0.
                Input.axes[arg] = float.TryParse(w.Length > 2 ? w[2] : "", NumberStyles.Float, CultureInfo.InvariantCulture, out float v) ? v : 0;
                break;
            case "look":
                Look();
                break;
            default:
                output.WriteLine("unknown command " + w[0]);
                break;
        }
    }

    public static void Wait(int frames)
    {
        // Stops early once the game quits, printing quit after the frame in which that happened.
        for (int i = 0; i < frames && !Application.quitting; i++)
        {
            Engine.Frame();
            if (Application.quitting) output.WriteLine("quit");
        }
    }

    /// <summary>
    /// Prints the scene, then one line per active object in play order with its position, scale and
    /// the state of whichever of these components it has.
    /// </summary>
    static void Look()
    {
        output.WriteLine("in " + scene);
        foreach (GameObject g in Engine.InPlay())
        {
            string s = g.name + " at " + g.transform.position + " scale " + g.transform.localScale;
            if (g.GetComponent<SpriteRenderer>() is SpriteRenderer r) s += " sprite " + r.sprite?.name + " " + r.color;
            if (g.GetComponent<TextMesh>() is TextMesh t) s += " text \"" + t.text + "\" " + t.color;
            if (g.GetComponent<Text>() is Text u) s += " text \"" + u.text + "\" " + u.color;
            if (g.GetComponent<Image>() is Image i) s += " image " + i.color;
            // A sound is listed only until its clip's length has passed in game time.
            if (g.GetComponent<AudioSource>() is AudioSource a && a.isPlaying) s += " playing " + a.playing.name;
            if (g.GetComponent<Camera>() is Camera c) s += " background " + c.backgroundColor;
            output.WriteLine(s);
        }
    }
}
