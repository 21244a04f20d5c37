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

    /// <summary>Plays the first run's tutorial prompts (TutoClick at each) through to its countdown.</summary>
    public static void PlayTutorial()
    {
        Run("tap InGameSceneManager ClickStart", "wait 2.5");
        for (int i = 0; i < 4; i++)
            Run("tap InGameSceneManager TutoClick", "wait 2");
        Run("tap InGameSceneManager TutoClick", "wait 5");
    }
}
