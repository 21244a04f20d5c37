using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Launches the example's scene on a fresh save and drives it as the console does.</summary>
static class Host
{
    public static void Launch(bool fresh = true)
    {
        if (fresh)
            PlayerPrefs.path = Path.GetTempFileName();
        else
            PlayerPrefs.path = PlayerPrefs.path;
        PlayerLoop.Reset();
        God._god = null;
        UnityEngine.Random.InitState(7);
        Program.Start();
    }

    public static void Run(params string[] lines)
    {
        foreach (var line in lines)
            Program.Execute(line);
    }

    public static T Get<T>(string name) { return PlayerLoop.Find(name).GetComponent<T>(); }

    public static bool Active(string name) { return PlayerLoop.Find(name).activeInHierarchy; }

    public static string Text(string name)
    {
        var go = PlayerLoop.Find(name);
        return go.GetComponent<UnityEngine.UI.Text>()?.text ?? go.GetComponent<TMPro.TMP_Text>().text;
    }

    /// <summary>Starts a run past the tutorial, as on a second run.</summary>
    public static void StartRun()
    {
        God._god.timesPlayed = 1;
        Run("tap InGameSceneManager ClickStart", "wait 1");
    }

    /// <summary>Drops the character into the bottom zone, as a miss does.</summary>
    public static void Fall()
    {
        Character._character.transform.position = new Vector3(0, -37, 6);
        Character._character.GetComponent<Rigidbody>().velocity = new Vector3(0, -10, 0);
        Run("wait 0.2");
    }

    /// <summary>Ends a run with this score: the character falls, then the end screen plays out.</summary>
    public static void EndRun(int score)
    {
        StartRun();
        InGameSceneManager._inGameSceneManager.score = score;
        Fall();
        Run("wait 12");
    }

    /// <summary>What the stand-ins and the game print while the action runs.</summary>
    public static string Printed(System.Action action)
    {
        var old = System.Console.Out;
        var writer = new StringWriter();
        System.Console.SetOut(writer);
        try { action(); }
        finally { System.Console.SetOut(old); }
        return writer.ToString();
    }

    /// <summary>After the first prompt, plays the tutorial's other prompts (TutoClick at each) through its countdown.</summary>
    public static void PlayTutorialRest()
    {
        for (int i = 0; i < 4; i++)
            Run("tap InGameSceneManager TutoClick", "wait 2");
        Run("tap InGameSceneManager TutoClick", "wait 6");
    }
}
