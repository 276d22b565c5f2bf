using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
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
        NewDataFolder();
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

    public static void NewDataFolder()
    {
        string dir = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(dir);
        Environment.SetEnvironmentVariable("GAME_DATA_DIR", dir);
    }

    /// <summary>Starts the game on the current data folder, up to the splash screen.</summary>
    public static void Start()
    {
        RestoreStatics();
        Log = new StringWriter();
        Console.SetOut(Log);
        GameHost.Start();
    }

    /// <summary>The game's static fields as a new process has them, taken before the first game runs.</summary>
    static List<(FieldInfo field, object value)> statics;

    /// <summary>Each start is a new process for the game: its statics go back to their first values.</summary>
    static void RestoreStatics()
    {
        if (statics == null)
        {
            statics = new List<(FieldInfo, object)>();
            // The SDKs keep their session and listeners in the process too.
            Type[] sdk = typeof(Facebook.Unity.FB).Assembly.GetTypes().Where(t => t.Namespace == "Facebook.Unity" || t.Namespace == "Firebase.Messaging").ToArray();
            foreach (Type t in typeof(GameManager).Assembly.GetTypes().Concat(sdk).Where(t => !t.ContainsGenericParameters))
            {
                RuntimeHelpers.RunClassConstructor(t.TypeHandle);
                foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
                {
                    if (!f.IsLiteral && !f.IsInitOnly) statics.Add((f, Copy(f.GetValue(null))));
                }
            }
        }
        foreach (var (field, value) in statics) field.SetValue(null, Copy(value));
    }

    static object Copy(object v)
    {
        if (v is Array a) return a.Clone();
        return v is System.Collections.IList && v.GetType().IsGenericType ? Activator.CreateInstance(v.GetType(), v) : v;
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
