using System;
using UnityEngine;

/// <summary>
/// Starts the game at the scene named on the command line (default Menu) and reads the host's
/// commands from standard input.
/// </summary>
public static class Program
{
    public static void Main(string[] args)
    {
        EngineHost.PrefsFile = "playerprefs.prefs";
        Scenes.RegisterAll();
        Host host = new Host(Console.Out);
        host.Start(args.Length > 0 ? args[0] : "Menu");
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            if (!host.Run(line))
            {
                break;
            }
        }
        PlayerPrefs.Save();
    }
}
