using System;
using UnityEngine;

/// <summary>
/// The start: loads PlayerPrefs from a file (default prefs.txt), builds the app's scene, runs its
/// first frame, then runs the commands typed on standard input, a frame after each, and saves
/// PlayerPrefs on quit.
/// </summary>
public static class Program
{
    public static void Main(string[] args)
    {
        PlayerPrefs.Load(args.Length > 0 ? args[0] : "prefs.txt");
        Engine.Load(Scene.Build);
        Engine.Frame(Commands.FrameTime);
        string line;
        while ((line = Console.ReadLine()) != null && Commands.Execute(line, Console.Out)) { }
        PlayerPrefs.Save();
    }
}
