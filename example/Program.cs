/*
 * Starts the Host with the prefs and remote-settings files from the arguments, prints the first
 * screen, then reads console lines until quit or end of input. Each line is split on spaces and
 * handed to Run, which maps the command to a Host call or to the PlayerLoop online flag.
 * PlayerPrefs are saved once the loop ends.
 */
using System;
using System.IO;
using UnityEngine;

/// <summary>
/// Starts the game as the engine would and reads typed commands, one a line (see README.md).
/// Settings: --prefs FILE (the saved PlayerPrefs, default playerprefs.txt) and --remote FILE (the remote settings, default none).
/// </summary>
public static class Program
{
    const string Help = "commands: wait SECONDS | tap | key NAME | click OBJECT [METHOD [ARG]] | screen | offline | online | quit";

    public static void Main(string[] args)
    {
        string prefs = "playerprefs.txt", remote = null;
        // Arguments are read as flag-value pairs, so an unknown flag also skips its value. A last
        // flag with no value is ignored, because i + 1 must stay in range: --prefs a.txt --remote
        // r.txt sets both, while a lone --remote changes nothing.
        for (int i = 0; i + 1 < args.Length; i += 2)
        {
            if (args[i] == "--prefs") prefs = args[i + 1];
            else if (args[i] == "--remote") remote = args[i + 1];
        }
        Host.Start(prefs, remote);
        Console.WriteLine("> started (PlayerPrefs in " + Path.GetFullPath(prefs) + (remote == null ? "" : ", remote settings from " + remote) + "); " + Help);
        Console.WriteLine(Host.Screen());
        string line;
        // ReadLine gives null at end of input, which ends the loop just as quit does, so
        // PlayerPrefs are still saved.
        while ((line = Console.ReadLine()) != null)
        {
            var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0) continue;
            if (words[0] == "quit") break;
            Console.WriteLine("> " + Run(words));
        }
        PlayerPrefs.Save();
        Console.WriteLine("> PlayerPrefs saved");
    }

    static string Run(string[] words)
    {
        switch (words[0])
        {
            case "wait":
                // The invariant culture makes 0.5 parse the same on any locale; missing,
                // unparsable or negative values are refused before Host.Wait runs.
                if (words.Length < 2 || !float.TryParse(words[1], System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out var seconds) || seconds < 0)
                    return "wait takes a number of seconds";
                Host.Wait(seconds);
                return "waited " + seconds + " s (game time " + Time.time.ToString("F1") + " s)";
            case "tap":
                Host.Tap();
                return "tapped";
            case "key":
                // The parse ignores case, so key space and key Space give the same KeyCode.
                if (words.Length < 2 || !Enum.TryParse<KeyCode>(words[1], true, out var key)) return "unknown key; keys: " + string.Join(", ", Enum.GetNames(typeof(KeyCode)));
                Host.Key(key);
                return "pressed " + key;
            case "click":
                if (words.Length < 2) return "click OBJECT [METHOD [ARG]]";
                // Two words press the object. Three or more call METHOD on it, with the fourth
                // word as its argument or null, and any further words are ignored.
                return words.Length == 2 ? Host.Press(words[1]) : Host.Click(words[1], words[2], words.Length > 3 ? words[3] : null);
            case "screen":
                return Host.Screen();
            case "offline":
                PlayerLoop.Online = false;
                return "the device is offline";
            case "online":
                PlayerLoop.Online = true;
                return "the device is online";
            // Any unknown command only returns the help text.
            default:
                return Help;
        }
    }
}
