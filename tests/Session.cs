using System;
using System.IO;
using Host;
using UnityEngine;

// A run of the start as a user has it: a PlayerPrefs file of its own, the commands typed one by one,
// and what the game printed.
public sealed class Session : IDisposable
{
    readonly TextWriter console = Console.Out;
    readonly StringWriter output = new StringWriter();
    public readonly string PrefsFile;
    public readonly GameHost Host;

    // profile: run on the PlayerPrefs before the start, as an earlier run would have left them.
    public Session(Action profile = null, string prefsFile = null)
    {
        PrefsFile = prefsFile ?? Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid().ToString("N") + ".txt");
        Console.SetOut(output);
        if (profile != null)
        {
            PlayerPrefs.Path = PrefsFile;
            Engine.Reset();
            profile();
            PlayerPrefs.Save();
        }
        Host = new GameHost(PrefsFile);
    }

    public static void TutorialDone()
    {
        PreferenceManager.setGameTutorialShown();
    }

    // Level1 from the menu, the tutorial done: the player has walked in and the spawner's first unit has come.
    public static Session InLevel(Action profile = null)
    {
        var s = new Session(() => { TutorialDone(); if (profile != null) profile(); });
        s.Run("wait 1", "tap Skip", "wait 1", "tap Play", "wait 8");
        return s;
    }

    public string Output { get { return output.ToString(); } }

    // Runs the commands and gives what they printed.
    public string Run(params string[] commands)
    {
        int start = output.GetStringBuilder().Length;
        foreach (string command in commands) Host.Execute(command);
        return output.ToString().Substring(start);
    }

    public string Show(string name) { return GameHost.Show(name); }

    // Fires a rocket every 2 s at the level's units ahead until none is left to kill (or `until` holds),
    // buying a rocket for 50 cash whenever the add-rocket panel opens; at most `seconds`. Gives the rockets bought.
    public int Fight(float seconds, Func<bool> until = null)
    {
        int bought = 0;
        until = until ?? (() => Show("txtEnemyCount") == "txtEnemyCount: active \"0\"");
        for (float t = 0; t < seconds && !until(); t += 2)
        {
            Run("tap btn_rocket", "wait 2");
            if (Show("AddRocketPanel") != "AddRocketPanel: active") continue;
            Run("tap toBuyRocket", "tap OnCancelAddRocket");
            bought++;
        }
        return bought;
    }

    public void Dispose()
    {
        Console.SetOut(console);
    }
}
