// The start: does the engine host's part. It registers the game's scenes with the engine stand-in,
// loads scene 0, runs the frames and turns typed lines into the player's taps, holds and tilts.
using System;
using System.Globalization;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

public class GameHost
{
    /// <summary>A new launch of the game: fresh engine, seeded Random, prefs kept in prefsPath.</summary>
    public static GameHost Launch(string prefsPath, int seed, bool clearDataOnStart = false)
    {
        Engine.Reset();
        UnityEngine.Random.InitState(seed);
        PlayerPrefs.FilePath = prefsPath;
        Application.platform = RuntimePlatform.Android;
        Scenes.Register(clearDataOnStart);
        Engine.LoadScene(0);
        return new GameHost();
    }

    public static void Main(string[] args)
    {
        int seed = Environment.TickCount;
        int at = Array.IndexOf(args, "--seed");
        if (at >= 0 && at + 1 < args.Length) seed = int.Parse(args[at + 1], CultureInfo.InvariantCulture);
        GameHost host = Launch("PlayerPrefs.txt", seed);
        string line;
        while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
        {
            try { host.Command(line); }
            catch (Exception e) { Console.WriteLine(e.Message); }
        }
    }

    /// <summary>One typed line: wait, click, down, up, tilt, touch or screen.</summary>
    public void Command(string line)
    {
        string[] words = line.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return;
        string name = words.Length > 1 ? words[1] : "";
        switch (words[0])
        {
            case "wait":
                Engine.Run(float.Parse(name, CultureInfo.InvariantCulture));
                break;
            case "click":
                Click click = Find<Click>(name);
                if (click == null) { Console.WriteLine("no " + name + " to click"); return; }
                click.Action();
                Step();
                break;
            case "down":
            case "up":
                Hold hold = Find<Hold>(name);
                if (hold == null) { Console.WriteLine("no " + name + " to hold"); return; }
                if (words[0] == "down") hold.Down(); else hold.Up();
                Step();
                break;
            case "tilt":
                Input.acceleration = new Vector3(float.Parse(name, CultureInfo.InvariantCulture), 0, 0);
                break;
            case "touch":
                if (name == "none") Input.ClearTouches();
                else
                {
                    TouchPhase phase = (TouchPhase)Enum.Parse(typeof(TouchPhase), name, true);
                    Vector2 position = new Vector2(float.Parse(words[2], CultureInfo.InvariantCulture), float.Parse(words[3], CultureInfo.InvariantCulture));
                    Input.SetTouch(new Touch { phase = phase, position = position });
                }
                Step();
                break;
            case "screen":
                Console.Write(Screen());
                break;
            default:
                Console.WriteLine("unknown command " + words[0]);
                break;
        }
    }

    /// <summary>A frame after an input; each scene it loads also gets its first frame, so that it shows started.</summary>
    static void Step()
    {
        int loads;
        do
        {
            loads = Engine.LoadCount;
            Engine.Frame();
        } while (Engine.LoadCount != loads);
    }

    /// <summary>The first object active in the hierarchy named name_ that has a T.</summary>
    public static T Find<T>(string name_) where T : Component
    {
        foreach (GameObject root in Engine.Roots.ToArray())
        {
            T found = Find<T>(root, name_);
            if (found != null) return found;
        }
        return null;
    }

    static T Find<T>(GameObject go, string name_) where T : Component
    {
        if (!go.activeInHierarchy) return null;
        if (go.name == name_ && go.GetComponent<T>() != null) return go.GetComponent<T>();
        for (int i = 0; i < go.transform.childCount; i++)
        {
            T found = Find<T>(go.transform.GetChild(i).gameObject, name_);
            if (found != null) return found;
        }
        return null;
    }

    /// <summary>What the player sees: texts, what takes a tap, bars, moving bodies and GUI labels.</summary>
    public string Screen()
    {
        StringBuilder text = new StringBuilder("scene " + Engine.LoadedScene + "\n");
        foreach (GameObject root in Engine.Roots.ToArray()) Print(root, text);
        foreach (string label in Engine.Labels) text.Append("GUI: " + label + "\n");
        return text.ToString();
    }

    static void Print(GameObject go, StringBuilder text)
    {
        if (!go.activeInHierarchy) return;
        Text label = go.GetComponent<Text>();
        if (label != null) text.Append(go.name + ": " + label.text.Replace("\n", " ") + "\n");
        if (go.GetComponent<Click>() != null || go.GetComponent<Hold>() != null) text.Append("[" + go.name + "]\n");
        RectTransform bar = go.transform as RectTransform;
        if (bar != null) text.Append(go.name + " width " + bar.sizeDelta.x + "\n");
        Rigidbody body = go.GetComponent<Rigidbody>();
        if (body != null)
        {
            int speed = (int)(go.transform.InverseTransformDirection(body.velocity).z / 0.25f);
            text.Append(string.Format(CultureInfo.InvariantCulture, "{0} at x {1:0.0} z {2:0.0} speed {3}\n", go.name, go.transform.position.x, go.transform.position.z, speed));
        }
        for (int i = 0; i < go.transform.childCount; i++) Print(go.transform.GetChild(i).gameObject, text);
    }
}

/// <summary>A tap target: what a button's click binding in a scene would run.</summary>
public class Click : Component
{
    public Action Action;
}

/// <summary>A hold target: what a pointer down and up binding in a scene would run.</summary>
public class Hold : Component
{
    public Action Down, Up;
}
