/*
 * Runs the game in a console. Main registers the scene builders, loads the scene named by the
 * first argument or Menu, and feeds each input line to Run until Application.Quit sets
 * Driver.HasQuit or input ends. Run maps a command word onto one Driver call. Time passes only
 * through wait, tap and click, which run frames.
 */
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

/// <summary>
/// The host's part: starts at scene Menu (or the one given) and runs typed commands, one a line,
/// until the game quits or input ends.
/// </summary>
public static class Program
{
    public static void Main(string[] args)
    {
        Scenes.Register();
        Driver.LoadScene(args.Length > 0 ? args[0] : "Menu");
        string line;
        while (!Driver.HasQuit && (line = Console.ReadLine()) != null)
            Run(line);
    }

    public static void Run(string line)
    {
        // A count of 2 keeps everything after the first word as one piece, so tap, press, release
        // and load can take names with spaces such as "joystick button 0". The rest is split again
        // for the numeric commands: "click 10 20" gives rest "10 20" and args ["10","20"].
        string[] words = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return;
        string rest = words.Length > 1 ? words[1] : "";
        string[] args = rest.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        try
        {
            switch (words[0])
            {
                case "wait": Driver.Run(Number(args[0])); return;
                case "click": Driver.Click(Number(args[0]), Number(args[1])); return;
                case "tap": Driver.Tap(Key(rest)); return;
                case "press": Driver.Press(Key(rest)); return;
                case "release": Driver.Release(Key(rest)); return;
                case "axis": Driver.SetAxis(args[0], Number(args[1])); return;
                case "mouse": Driver.SetMouse(Number(args[0]), Number(args[1])); return;
                case "load": Driver.LoadScene(Key(rest)); return;
                case "platform": Driver.SetPlatform(Enum.Parse<RuntimePlatform>(rest)); return;
                case "screen": PrintScreen(); return;
            }
        }
        catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is ArgumentException) { }
        // Reached when no case matches and when a caught exception is thrown. For example, "click
        // 5" fails on args[1] with IndexOutOfRangeException. Other exception types go up to Main.
        Console.WriteLine("unknown command: " + line.Trim());
    }

    /// <summary>
    /// InvariantCulture makes "0.5" parse the same whatever the machine's locale is.
    /// </summary>
    static float Number(string word) => float.Parse(word, CultureInfo.InvariantCulture);

    /// <summary>
    /// An empty name throws ArgumentException, which Run reports as an unknown command.
    /// </summary>
    static string Key(string name) => name.Length > 0 ? name : throw new ArgumentException(name);

    /// <summary>
    /// Prints what IMGUI drew in the last frame, then the text of each enabled GUIText or UI Text
    /// on an active object.
    /// </summary>
    static void PrintScreen()
    {
        foreach (string drawn in Driver.Drawn)
            Console.WriteLine(drawn);
        foreach (GameObject go in Driver.Objects.Where(o => o.activeInHierarchy))
        {
            GUIText label = go.GetComponent<GUIText>();
            UnityEngine.UI.Text text = go.GetComponent<UnityEngine.UI.Text>();
            if (label != null && label.enabled) Console.WriteLine("text " + go.name + ": " + label.text);
            if (text != null && text.enabled) Console.WriteLine("text " + go.name + ": " + text.text);
        }
    }
}
