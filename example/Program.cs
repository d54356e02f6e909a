/*
 * Runs the game from standard input. Main resets the engine, registers the scenes and loads splash
 * at once. For each line that is not blank and does not start with #, it captures standard output
 * while Run performs the command. It then prints an echo, the scene name, each captured line, the
 * on-screen text and the player's position.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Plays the engine's part: loads the first scene and reads lines from standard input. A key,
/// button or axis name (axis+ or axis-) presses it for one frame; "wait S" runs S seconds;
/// "go NAME" puts the player at the named object; "click NAME" clicks it.
/// </summary>
public static class Program
{
    public static void Main()
    {
        // Kept so the real output can be put back after each command's output has been captured.
        TextWriter console = Console.Out;
        Engine.Reset();
        Scenes.Register();
        Engine.Load("splash");
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            line = line.Trim();
            if (line.Length == 0 || line.StartsWith("#"))
            {
                continue;
            }
            StringWriter printed = new StringWriter();
            Console.SetOut(printed);
            try
            {
                Run(line);
            }
            catch (ArgumentException e)
            {
                // Named's error for an unknown object comes out as a game line instead of ending
                // the loop.
                Console.WriteLine(e.Message);
            }
            finally
            {
                Console.SetOut(console);
            }
            Console.WriteLine("> " + line);
            Console.WriteLine("  scene: " + Application.loadedLevelName);
            // Split on '\n' only, so TrimEnd below drops any trailing '\r'; blank lines are
            // skipped.
            foreach (string p in printed.ToString().Split('\n').Where(p => p.Trim().Length > 0))
            {
                Console.WriteLine("  game: " + p.TrimEnd());
            }
            Console.WriteLine("  ui: " + ScreenText());
            GameObject player = GameObject.FindGameObjectWithTag("Player");
            if (player != null)
            {
                Console.WriteLine("  player at: " + player.transform.position);
            }
        }
    }

    static void Run(string line)
    {
        // At most two parts, so names may hold spaces: "click New Game" gives the command click
        // and the argument "New Game".
        string[] words = line.Split(new[] { ' ' }, 2);
        string arg = words.Length > 1 ? words[1].Trim() : "";
        switch (words[0])
        {
            case "wait":
                // Returns before the trailing Frame: "wait 1" runs Math.Round(1 / 0.02) = 50
                // frames and no more.
                Engine.Run(float.Parse(arg, CultureInfo.InvariantCulture));
                return;
            case "go":
                GameObject.FindGameObjectWithTag("Player").transform.position = Named(arg).transform.position;
                break;
            case "click":
                Engine.Click(Named(arg));
                break;
            default:
                // Tested on the whole line: "Horizontal+" sets Horizontal to 1 for one frame, then
                // back to 0.
                if (line.EndsWith("+") || line.EndsWith("-"))
                {
                    string axis = line.Substring(0, line.Length - 1);
                    Engine.SetAxis(axis, line.EndsWith("+") ? 1 : -1);
                    Engine.Frame();
                    Engine.SetAxis(axis, 0);
                    return;
                }
                Engine.Press(line);
                Engine.Frame();
                // Released after the frame, so the name is in Input's up set during the next frame
                // and GetButtonUp sees it there.
                Engine.Release(line);
                return;
        }
        Engine.Frame();
    }

    public static GameObject Named(string name)
    {
        // When names repeat, the first match in FindObjectsOfType order wins.
        foreach (Transform t in UnityEngine.Object.FindObjectsOfType<Transform>())
        {
            if (t.name == name)
            {
                return t.gameObject;
            }
        }
        throw new ArgumentException("no object named " + name);
    }

    // The text of the UI on screen, the selected element marked with *.
    static string ScreenText()
    {
        EventSystem events = EventSystemManager.currentSystem;
        // A Text is starred when it or its parent is the selection, so a button's caption child
        // carries the mark.
        GameObject selected = events == null ? null : events.currentSelectedGameObject;
        return string.Join(" | ", UnityEngine.Object.FindObjectsOfType<Text>().Select(t =>
            (selected != null && (t.gameObject == selected || (t.transform.parent != null && t.transform.parent.gameObject == selected)) ? "*" : "") + t.text));
    }
}
