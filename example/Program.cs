/*
 * Drives the game from standard input: an optional --seed fixes UnityEngine.Random, the scene
 * builders are registered, the Loader scene is loaded and one frame run, then each non-empty line
 * is echoed with "> " and run as a command until input ends or UnityPlayer.HasQuit is set. Time
 * advances only in fixed frames of 1/60 s through UnityPlayer.Frame.
 */
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The start: does the Unity player's part. It registers the scene builders, loads Loader, runs
/// frames at 60 per second of game time and reads one command a line from standard input.
/// </summary>
public static class Program
{
    private const float k_FrameTime = 1.0f / 60.0f;

    public static void Main(string[] i_Args)
    {
        int seedIndex = Array.IndexOf(i_Args, "--seed");
        if (seedIndex >= 0)
        {
            // The seed is the next argument: with --seed last the index is out of range, and a
            // non-integer value makes int.Parse throw.
            UnityEngine.Random.InitState(int.Parse(i_Args[seedIndex + 1]));
        }

        Scenes.Register();
        UnityEngine.SceneManagement.SceneManager.LoadScene(Scenes.k_LoaderScene);
        UnityPlayer.Frame(k_FrameTime);

        string line;
        while (!UnityPlayer.HasQuit && (line = Console.ReadLine()) != null)
        {
            if (line.Trim().Length > 0)
            {
                Console.WriteLine("> " + line.Trim());
                // The second split keeps at most three parts, so type gets the rest of the line
                // whole: "type EmailAddress a b" sets the text "a b".
                run(line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries), line.Trim().Split(' ', 3));
            }
        }

        UnityPlayer.Quit();
    }

    private static float number(string i_Text)
    {
        return float.Parse(i_Text, CultureInfo.InvariantCulture);
    }

    private static void frames(float i_Seconds)
    {
        // Whole frames only: 0.5 s is 30 frames, and 0.01 s is 0.6, which rounds to 1.
        for (int i = 0; i < Math.Round(i_Seconds / k_FrameTime) && !UnityPlayer.HasQuit; i++)
        {
            UnityPlayer.Frame(k_FrameTime);
        }
    }

    private static void press(float i_X, float i_Y, bool i_Pressed)
    {
        // One frame runs after each button change, so a tap is two frames at one point and a swipe
        // has no moves between its two ends.
        UnityPlayer.SetMouseButton(new Vector2(i_X, i_Y), i_Pressed);
        UnityPlayer.Frame(k_FrameTime);
    }

    private static void run(string[] i_Command, string[] i_WithText)
    {
        string[] args = i_Command.Skip(1).ToArray();
        // Missing arguments or bad numbers throw out of run, and nothing here catches them.
        switch (i_Command[0])
        {
            case "wait":
                frames(number(args[0]));
                break;
            case "tap":
                press(number(args[0]), number(args[1]), true);
                press(number(args[0]), number(args[1]), false);
                break;
            case "swipe":
                press(number(args[0]), number(args[1]), true);
                press(number(args[2]), number(args[3]), false);
                break;
            case "key":
                UnityPlayer.PressKey(Enum.Parse<KeyCode>(args[0]));
                UnityPlayer.Frame(k_FrameTime);
                break;
            case "click":
                GameObject target = GameObject.Find(args[0]);
                Button button = target == null ? null : target.GetComponent<Button>();
                // Inactive or disabled buttons are reported and skipped; onClick is invoked
                // directly, not through pointer input.
                if (button == null || !button.isActiveAndEnabled)
                {
                    Console.WriteLine("no active button at " + args[0]);
                    break;
                }

                button.onClick.Invoke();
                UnityPlayer.Frame(k_FrameTime);
                break;
            case "type":
                GameObject field = GameObject.Find(args[0]);
                if (field == null || field.GetComponent<InputField>() == null)
                {
                    Console.WriteLine("no active input field at " + args[0]);
                    break;
                }

                // No frame runs here; "type Name" with no text clears the field.
                field.GetComponent<InputField>().text = i_WithText.Length > 2 ? i_WithText[2] : string.Empty;
                break;
            case "focus":
                UnityPlayer.SetFocus(args[0] == "on");
                break;
            case "screen":
                Screenshot.Print();
                break;
            default:
                Console.WriteLine("unknown command " + i_Command[0]);
                break;
        }
    }
}
