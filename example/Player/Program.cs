/*
 * Runs the game from the console through the StandIn Host. It reads an optional --data directory,
 * resets the host, creates three scene objects and runs one frame. It then turns each line of
 * input into host calls. Every command that gives input or changes pause state calls Host.Frame
 * before it replies, screen only prints a description, and wait and hold advance time with
 * Host.Run. Both the end of input and quit call Host.Quit.
 */
using System;
using System.Globalization;
using StandIn;
using UnityEngine;

/// <summary>
/// The host's part of the game: the objects of the game's first Unity scene, then commands from
/// standard input, one a line, until its end.
/// </summary>
static class Program
{
    /// <summary>
    /// Every press and hold uses this one fixed pointer position.
    /// </summary>
    const float PointerX = 540f, PointerY = 960f;

    static void Main(string[] args)
    {
        var data = "./save";
        // The i + 1 bound keeps a trailing --data with no value from reading past the array; if
        // --data is repeated, the last value wins.
        for (var i = 0; i + 1 < args.Length; i++)
            if (args[i] == "--data")
                data = args[i + 1];
        Host.dataPath = data;
        Host.Reset();
        new GameObject("Canvas", typeof(Canvas));
        new GameObject("GameLoop", typeof(Assets.game.GameLoop));
        new GameObject("PlatformMonoConstructor", typeof(game.PlatformMonoConstructor));
        Host.Frame();
        Console.WriteLine("ready; commands: wait S, press, release, hold S, key NAME, click NAME, screen, pause on|off, quit");

        string line;
        while ((line = Console.ReadLine()) != null)
        {
            // The line is split into at most two parts, so an argument may contain spaces: "click
            // Play Button" gives the argument "Play Button".
            var parts = line.Trim().Split(new[] { ' ' }, 2, StringSplitOptions.RemoveEmptyEntries);
            if (parts.Length == 0)
                continue;
            var arg = parts.Length > 1 ? parts[1].Trim() : "";
            float seconds;
            switch (parts[0])
            {
                case "wait":
                    // A bad or negative number makes Seconds print a message, and the command is
                    // skipped.
                    if (!Seconds(arg, out seconds))
                        break;
                    Host.Run(seconds);
                    Console.WriteLine("waited " + arg + " s");
                    break;
                case "press":
                    Host.Press(PointerX, PointerY);
                    Host.Frame();
                    Console.WriteLine("pressed");
                    break;
                case "release":
                    Host.Release();
                    Host.Frame();
                    Console.WriteLine("released");
                    break;
                case "hold":
                    if (!Seconds(arg, out seconds))
                        break;
                    // Presses, lets the given time pass while the pointer is held down, then
                    // releases.
                    Host.Press(PointerX, PointerY);
                    Host.Run(seconds);
                    Host.Release();
                    Host.Frame();
                    Console.WriteLine("held " + arg + " s");
                    break;
                case "key":
                    KeyCode key;
                    // Parsing ignores case, so "key space" gives KeyCode.Space; Enum.TryParse also
                    // accepts a number.
                    if (!Enum.TryParse(arg, true, out key))
                    {
                        Console.WriteLine("no key " + arg);
                        break;
                    }
                    Host.Key(key);
                    Host.Frame();
                    Console.WriteLine("key " + key);
                    break;
                case "click":
                    // A false result is reported as no button of that name.
                    if (!Host.Click(arg))
                    {
                        Console.WriteLine("no button " + arg);
                        break;
                    }
                    Host.Frame();
                    Console.WriteLine("clicked " + arg);
                    break;
                case "screen":
                    Console.WriteLine(Host.Describe());
                    break;
                case "pause":
                    // Only "on" or "off" is accepted, in lower case.
                    if (arg != "on" && arg != "off")
                    {
                        Console.WriteLine("pause on|off");
                        break;
                    }
                    Host.Pause(arg == "on");
                    Host.Frame();
                    Console.WriteLine(arg == "on" ? "paused" : "resumed");
                    break;
                case "quit":
                    Host.Quit();
                    Console.WriteLine("bye");
                    // Returns directly, so the Host.Quit after the loop is not reached a second
                    // time.
                    return;
                default:
                    Console.WriteLine("unknown command " + parts[0]);
                    break;
            }
        }
        Host.Quit();
    }

    static bool Seconds(string text, out float seconds)
    {
        // Invariant culture makes "1.5" parse the same way under any locale, and NaN fails the
        // check against zero.
        if (float.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out seconds) && seconds >= 0)
            return true;
        Console.WriteLine("seconds expected, got '" + text + "'");
        return false;
    }
}
