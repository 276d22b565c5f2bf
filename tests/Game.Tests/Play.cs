using System;
using System.IO;
using System.Linq;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>
/// Drives the game as a player would: through the host's own loader and its typed commands.
/// </summary>
public static class Play
{
    /// <summary>Everything the game printed since the last Clear.</summary>
    public static StringWriter Log = new StringWriter();

    /// <summary>A first start on a new data folder, through the acceptance screen, to the playable Game scene.</summary>
    public static void Fresh()
    {
        string dir = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(dir);
        Environment.SetEnvironmentVariable("GAME_DATA_DIR", dir);
        Start();
        Do("wait 5", "click AboutUsScreen.OnToggleValueChanged", "click AboutUsScreen.OnClickedIAccept", "wait 10");
        Assert.Equal("Game", SceneManager.GetActiveScene().name);
    }

    /// <summary>A fresh start with the tutorial ended, as its skip button does, then a restart on that data.</summary>
    public static void FreshNoTutorial()
    {
        Fresh();
        Do("click TutorialManager.EndTutorial_OnClick", "quit");
        Restart();
    }

    /// <summary>Starts again on the same data folder (the last run must have quit or paused to save).</summary>
    public static void Restart()
    {
        Start();
        Do("wait 10");
        Assert.Equal("Game", SceneManager.GetActiveScene().name);
    }

    static void Start()
    {
        Log = new StringWriter();
        Console.SetOut(Log);
        GameHost.Start();
    }

    public static void Do(params string[] lines)
    {
        foreach (string l in lines) GameHost.Command(l);
    }

    /// <summary>The text `show` prints for the first object whose path ends with the given name.</summary>
    public static string Text(string pathEnd)
    {
        return Headless.TextDump.ActiveTexts().First(t => t.path.EndsWith(pathEnd)).text;
    }
}
