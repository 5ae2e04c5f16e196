using System;

namespace Host
{
    // The start: plays the game from typed commands (see README). PLAYERPREFS_FILE names the PlayerPrefs file.
    public static class Program
    {
        public static void Main()
        {
            string prefs = Environment.GetEnvironmentVariable("PLAYERPREFS_FILE") ?? "playerprefs.txt";
            new GameHost(prefs).Run(Console.In);
        }
    }
}
