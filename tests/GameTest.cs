using System;
using System.IO;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Base of the tests that play scenes through the host: every test starts from a new profile
/// with nothing left of an earlier scene, and types its commands as a player would.
/// </summary>
public abstract class GameTest
{
    protected readonly StringWriter output = new StringWriter();
    protected readonly Host host;

    protected GameTest()
    {
        EndRun();
        EngineHost.PrefsFile = Path.Combine(Path.GetTempPath(), "stickman-tests-" + Environment.ProcessId + ".prefs");
        PlayerPrefs.DeleteAll();
        Main.CreateActionList();
        LevelManager.instance.levelsTotal = -1;
        SetStatic(typeof(StickmanLevelManager), "_passedLevels", -1);
        SetStatic(typeof(StickmanLevelManager), "_currentLevelNumber", -1);
        SetStatic(typeof(StickmanLevelManager), "levelStars", new int[StickmanLevelManager.CountLevels()]);
        Scenes.RegisterAll();
        host = new Host(output);
    }

    /// <summary>
    /// Ends a run of the game as quitting would: earlier scenes go with their OnDisable/OnDestroy
    /// messages, so static listeners let go; PlayerPrefs are read again from their file.
    /// </summary>
    protected static void EndRun()
    {
        foreach (GameObject root in EngineHost.GetRootObjects())
        {
            UnityEngine.Object.Destroy(root);
        }
        EngineHost.Frame();
        PlayerPrefs.Save();
        EngineHost.Reset();
    }

    static void SetStatic(Type type, string field, object value)
    {
        type.GetField(field, BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, value);
    }

    /// <summary>
    /// Starts a scene and runs the commands; returns what the host printed for them.
    /// </summary>
    protected string Play(string scene, params string[] commands)
    {
        host.Start(scene);
        return Run(commands);
    }

    protected string Run(params string[] commands)
    {
        output.GetStringBuilder().Clear();
        foreach (string command in commands)
        {
            host.Run(command);
        }
        return output.ToString();
    }

    protected static GameObject Find(string path)
    {
        return EngineHost.Find(path);
    }

    protected static T Find<T>(string path) where T : Component
    {
        return EngineHost.Find(path).GetComponent<T>();
    }
}
