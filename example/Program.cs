// The host: loads the scene, then plays the console's commands, one a line on standard input.
//   tap OBJECT METHOD [ARG]   a button press: a public method of the object's scripts, or SetActive
//   wait SECONDS              runs frames
//   press OBJECT X Y, drag X Y, release    a finger on a drag handler
//   gui LABEL                 clicks an OnGUI button
//   show                      prints every active text as "object: text"
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
    /// <summary>
    /// The finger of the last press: its event data and the object that was pressed. A drag moves
    /// this same PointerEventData, and a release hands it to that object's up handlers. A drag or
    /// release before any press fails on null and is printed as an error.
    /// </summary>
    static PointerEventData finger;
    static GameObject fingerObject;

    public static void Main(string[] args)
    {
        // The first argument, if given, is the TimeServer's port and replaces the default URL. It
        // is set before Start because the scene copies it into God while it is being built.
        if (args.Length > 0)
            Scene.timeServer = "http://127.0.0.1:" + args[0] + "/phpcontroller.php";
        PlayerPrefs.path = Path.GetFullPath("game.prefs");
        Start();
        string line;
        // Reads until the end of input. Each command runs to completion, frames included, before
        // the next line is read.
        while ((line = Console.ReadLine()) != null)
        {
            line = line.Trim();
            if (line.Length == 0 || line.StartsWith("#"))
                continue;
            Console.WriteLine("> " + line);
            try
            {
                Execute(line);
            }
            catch (Exception e)
            {
                // Methods that Tap calls by reflection throw a TargetInvocationException wrapping
                // the script's own exception, so the inner message is the one shown. An error ends
                // only that command, not the loop.
                Console.WriteLine("error: " + (e is TargetInvocationException ? e.InnerException : e).Message);
            }
        }
    }

    /// <summary>Registers the scene as scene 1 and loads it, as the player does at launch.</summary>
    public static void Start()
    {
        SceneManager.builders[1] = Scene.Build;
        SceneManager.LoadScene(1);
        PlayerLoop.Frame();
        PlayerLoop.Frame();
    }

    public static void Execute(string line)
    {
        // Empty entries are dropped, so extra spaces between words do no harm. A command with too
        // few words throws an index error, which is reported as an error line.
        string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        switch (w[0])
        {
            case "tap":
                Tap(Find(w[1]), w[2], w.Length > 3 ? w[3] : null);
                break;
            case "wait":
                // Parsed with the invariant culture, so the decimal separator is always '.'.
                PlayerLoop.Run(float.Parse(w[1], CultureInfo.InvariantCulture));
                break;
            case "press":
                fingerObject = Find(w[1]);
                finger = new PointerEventData { position = new Vector2(float.Parse(w[2]), float.Parse(w[3])) };
                foreach (var h in fingerObject.GetComponents().OfType<IPointerDownHandler>())
                    h.OnPointerDown(finger);
                PlayerLoop.Frame();
                break;
            case "drag":
                // Only the shared finger's position changes and no handler is called. A script
                // sees the move only through the event data it was given at the press.
                finger.position = new Vector2(float.Parse(w[1]), float.Parse(w[2]));
                PlayerLoop.Frame();
                break;
            case "release":
                foreach (var h in fingerObject.GetComponents().OfType<IPointerUpHandler>())
                    h.OnPointerUp(finger);
                PlayerLoop.Frame();
                break;
            case "gui":
                // Everything after "gui" is the label, so a label may contain spaces.
                GUI.Click(line.Substring(4).Trim());
                PlayerLoop.Frame();
                break;
            case "show":
                Show();
                break;
            default:
                throw new ArgumentException("unknown command " + w[0]);
        }
    }

    static GameObject Find(string name)
    {
        var go = PlayerLoop.Find(name);
        if (go == null)
            throw new ArgumentException("no object " + name);
        return go;
    }

    static void Tap(GameObject go, string method, string arg)
    {
        // An ARG of "true" or "false" becomes a bool, and any other ARG must be an integer:
        // "false" gives {false}, "3" gives {3}, no ARG gives an empty array, and "x" throws a
        // FormatException.
        object[] args = arg == null ? new object[0] : new object[] { bool.TryParse(arg, out bool b) ? b : (object)int.Parse(arg) };
        // SetActive goes to the GameObject itself and needs a bool. With no ARG, args is empty and
        // indexing it fails; with an integer ARG, the cast fails.
        if (method == "SetActive")
        {
            go.SetActive((bool)args[0]);
            return;
        }
        // The first component, in GetComponents order, with a public instance method of that name
        // and exactly as many parameters as were given is the one called. Parameter types are not
        // compared, so a type mismatch fails inside Invoke. A script with overloads of that name
        // makes GetMethod throw AmbiguousMatchException.
        foreach (var c in go.GetComponents())
        {
            var m = c.GetType().GetMethod(method, BindingFlags.Public | BindingFlags.Instance);
            if (m != null && m.GetParameters().Length == args.Length)
            {
                m.Invoke(c, args);
                return;
            }
        }
        throw new ArgumentException("no method " + method + " on " + go.name);
    }

    public static void Show()
    {
        // Legacy Text is taken before TMP_Text when an object has both. Objects with no text or an
        // empty one are skipped. Line breaks print as " / " so each object stays on one line.
        foreach (var go in PlayerLoop.ActiveObjects())
        {
            string text = go.GetComponent<Text>()?.text ?? go.GetComponent<TMP_Text>()?.text;
            if (!string.IsNullOrEmpty(text))
                Console.WriteLine(go.name + ": " + text.Replace("\n", " / "));
        }
    }
}
