/*
 * Drives the game from text. Main seeds Unity's random generator if given a number, registers the
 * scene builders, loads Menu, and then reads commands until input runs out or the game quits. Each
 * line is split into a verb and the rest. The verb is then turned into input state in Engine (held
 * keys, the object under the mouse, the left button) followed by one or more Engine.Frame calls,
 * so a command's effects have all run before the next line is read. A scene load is only queued,
 * so Load also runs a frame to swap the scene in.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Plays Unity's part as host: loads a scene and passes on the player's keys and clicks, read as
/// commands from standard input, one a line.
/// </summary>
public static class Host
{
    public static void Main(string[] args)
    {
        // args[0] must be an integer, or int.Parse throws before any scene loads.
        if (args.Length > 0) UnityEngine.Random.InitState(int.Parse(args[0]));
        Scenes.Register();
        Load("Menu");
        Run(Console.In);
    }

    public static void Run(TextReader input)
    {
        string line;
        while (!Engine.quit && (line = input.ReadLine()) != null)
            Command(line.Trim());
    }

    static void Command(string line)
    {
        int space = line.IndexOf(' ');
        // Only the first space splits, so rest keeps its own spaces: "click Menu Boat 1" looks for
        // an object named "Menu Boat 1", and "hold w+a 0.5" gives the words w+a and 0.5.
        string verb = space < 0 ? line : line.Substring(0, space), rest = space < 0 ? "" : line.Substring(space + 1);
        string[] words = rest.Split(' ');
        GameObject target = null;
        if (verb == "hover" || verb == "click" || verb == "button")
        {
            // A missing object ends the command here, before any frame runs.
            target = GameObject.Find(rest);
            if (target == null) { Console.WriteLine("no object named " + rest); return; }
        }
        switch (verb)
        {
            case "": break;
            case "scene": Load(rest); break;
            case "wait": if (Seconds(rest, out float w)) Wait(w); break;
            case "hold": if (words.Length == 2 && Seconds(words[1], out float h)) Hold(words[0], h); break;
            case "press": Press(rest); break;
            case "hover": Hover(target); break;
            case "click": Click(target); break;
            case "button": if (!PressButton(target)) Console.WriteLine("no button to press on " + rest); break;
            case "look": Look(); break;
            default: Console.WriteLine("unknown command: " + verb); break;
        }
    }

    static bool Seconds(string text, out float seconds)
    {
        // Invariant culture, so "0.5" parses whatever the machine's locale.
        bool ok = float.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out seconds);
        if (!ok) Console.WriteLine("not a number of seconds: " + text);
        return ok;
    }

    public static void Load(string scene)
    {
        SceneManager.LoadScene(scene);
        Engine.Frame();
    }

    public static void Wait(float seconds)
    {
        // One frame per fixed step, rounded: 1.5 seconds is 75 frames, and anything under half a
        // step runs none.
        for (int i = (int)Math.Round(seconds / Engine.fixedStep); i > 0 && !Engine.quit; i--)
            Engine.Frame();
    }

    /// <summary>Holds the keys, Unity's names joined by +, for that long, then one frame with them up.</summary>
    public static void Hold(string keys, float seconds)
    {
        Engine.keys.UnionWith(keys.Split('+'));
        Wait(seconds);
        // Clear drops every key, not just these, so no key stays held after the command.
        Engine.keys.Clear();
        Engine.Frame();
    }

    /// <summary>One frame with the key down, then one with it up.</summary>
    public static void Press(string key)
    {
        Engine.keys.Add(key);
        Engine.Frame();
        Engine.keys.Clear();
        Engine.Frame();
    }

    public static void Hover(GameObject target)
    {
        // The target stays under the mouse for later frames until another hover or click.
        Engine.mouseTarget = target;
        Engine.Frame();
    }

    public static void Click(GameObject target)
    {
        Engine.mouseTarget = target;
        Engine.mouseButton = true;
        Engine.Frame();
        Engine.mouseButton = false;
        Engine.Frame();
    }

    /// <summary>Presses the UI Button on the object, only while it is active and interactable.</summary>
    public static bool PressButton(GameObject target)
    {
        Button button = target.GetComponent<Button>();
        // Command has already made sure target exists; onClick runs directly, without going
        // through Engine's mouse handling.
        if (button == null || !button.IsActive() || !button.interactable) return false;
        button.onClick.Invoke();
        Engine.Frame();
        return true;
    }

    public static void Look()
    {
        Console.WriteLine($"scene {SceneManager.GetActiveScene().name}, time scale {Time.timeScale}, screen {Screen.width}x{Screen.height} {(Screen.fullScreen ? "full screen" : "windowed")}");
        foreach (GameObject o in Engine.InScene)
        {
            string line = $"  {o.name} {o.transform.position} angles {o.transform.rotation.eulerAngles}";
            Text text = o.GetComponent<Text>();
            Image image = o.GetComponent<Image>();
            Renderer renderer = o.GetComponent<Renderer>();
            if (text != null) line += $" text \"{text.text}\" colour {text.color}";
            if (image != null) line += " sprite " + (image.sprite ? image.sprite.name : "none");
            if (renderer != null)
            {
                // A renderer shows its main texture's name if one is set, and its material colour
                // otherwise.
                Texture texture = renderer.material.GetTexture("_MainTex");
                line += texture ? " texture " + texture.name : " colour " + renderer.material.color;
            }
            Console.WriteLine(line);
        }
    }
}
