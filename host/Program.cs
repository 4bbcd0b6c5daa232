using System;
using UnityEngine;

/// <summary>
/// Plays Unity's part: builds the scenes, runs the frame loop and feeds it the typed commands read
/// from standard input, one a line. Options: --prefs FILE (where the saves live, default
/// game.prefs.json), --seed N (random numbers repeat from run to run).
/// </summary>
static class Program
{
    static void Main(string[] args)
    {
        string prefs = "game.prefs.json";
        for (int i = 0; i + 1 < args.Length; i += 2)
        {
            if (args[i] == "--prefs") prefs = args[i + 1];
            else if (args[i] == "--seed") Engine.Seed(int.Parse(args[i + 1]));
        }
        Engine.UsePrefsFile(prefs);
        Commands.Start();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            try { Commands.Execute(line); }
            catch (Exception e) { Console.WriteLine(e.Message); }
        }
    }
}
