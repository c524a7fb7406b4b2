// The start: boots the game into the menu and plays the typed commands read from standard input.
using System;
using System.Globalization;
using UnityEngine;

namespace Courage.Host
{
    /// <summary>
    /// Nothing here holds any state; every command is handed on to Game, which owns the scene and
    /// the frames.
    /// </summary>
    public static class Program
    {
        const string kHelp = "commands: wait SECONDS | click NAME | touch X Y | release | where NAME | tree | quit";

        /// <summary>
        /// Reads the option pairs, boots into the menu, then runs one command per input line until
        /// quit or the end of input; both ends return 0.
        /// </summary>
        public static int Main(string[] args)
        {
            string data = "save";
            int? seed = null;
            // Each index is checked as a flag whose value is the next argument, so a flag in last
            // place has no value and is ignored. Example: --data run1 --seed 7 gives data run1 and
            // seed 7. A seed that is not a number throws here, outside the command loop's catch.
            for (int i = 0; i + 1 < args.Length; i++)
                if (args[i] == "--data")
                    data = args[i + 1];
                else if (args[i] == "--seed")
                    seed = int.Parse(args[i + 1], CultureInfo.InvariantCulture);
            Game.Boot(data, seed);
            Console.WriteLine("[host] saves go to " + Application.persistentDataPath + "; " + kHelp);
            string line;
            int urls = 0, calls = 0;
            while ((line = Console.ReadLine()) != null)
            {
                line = line.Trim();
                // Blank lines and lines starting with # are skipped without an echo, so a command
                // script can carry its own comments.
                if (line.Length == 0 || line.StartsWith("#"))
                    continue;
                Console.WriteLine("> " + line);
                // p[0] is the command; a missing argument makes p[1] or p[2] throw
                // IndexOutOfRangeException, which is handled below.
                string[] p = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
                try
                {
                    switch (p[0])
                    {
                        case "wait":
                            Game.Wait(Number(p[1]));
                            break;
                        case "click":
                            // The name is the whole rest of the line after the five letters of
                            // click, so names with spaces work: "click Btn Pause" clicks an object
                            // named "Btn Pause".
                            if (!Game.Click(line.Substring(5).Trim()))
                                Console.WriteLine(Game.CoveredBy != null ? "[host] click refused: " + Game.CoveredBy + " covers " + line.Substring(5).Trim()
                                    : "[host] nothing active to click named " + line.Substring(5).Trim());
                            break;
                        case "touch":
                            Game.Touch(Number(p[1]), Number(p[2]));
                            break;
                        case "release":
                            Game.Release();
                            break;
                        case "where":
                            // where also takes the rest of the line as the name, and Where returns
                            // its own message when nothing matches.
                            Console.Write(Game.Where(line.Substring(5).Trim()));
                            break;
                        case "tree":
                            Console.Write(Game.Tree());
                            break;
                        case "quit":
                            Game.Quit();
                            return 0;
                        default:
                            Console.WriteLine("[host] unknown command; " + kHelp);
                            break;
                    }
                }
                catch (Exception e) when (e is IndexOutOfRangeException || e is FormatException)
                {
                    // Too few words or a number that does not parse prints the usage and the loop
                    // goes on; any other exception ends the program.
                    Console.WriteLine("[host] bad arguments; " + kHelp);
                }
                // What the stand-ins recorded meanwhile: opened addresses and calls into the Android bridge.
                for (; urls < Application.OpenedUrls.Count; urls++)
                    Console.WriteLine("[url] " + Application.OpenedUrls[urls]);
                for (; calls < AndroidJavaObject.Calls.Count; calls++)
                    Console.WriteLine("[android] " + AndroidJavaObject.Calls[calls]);
            }
            // The end of input returns here without Game.Quit.
            return 0;
        }

        static float Number(string s)
        {
            // The invariant culture makes "0.5" parse the same whatever the machine's locale.
            return float.Parse(s, CultureInfo.InvariantCulture);
        }
    }
}
