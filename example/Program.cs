using System;
using UnityEngine;

/// <summary>
/// Starts the game: example [WIDTHxHEIGHT], then one command a line from standard input.
/// </summary>
public static class Program
{
    public static void Main(string[] args)
    {
        if (args.Length > 0)
        {
            string[] size = args[0].Split('x');
            Screen.SetResolution(int.Parse(size[0]), int.Parse(size[1]), true);
        }
        Scene.Build();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            try { Scene.Command(line); }
            catch (Exception e) { Console.WriteLine("Error: " + (e.InnerException ?? e).Message); }
        }
    }
}
