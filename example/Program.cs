using System;
using System.IO;
using UnityEngine;

// The start: builds the scene from the level file (level.txt beside the program, or the first
// argument), then reads commands from standard input and prints the status after each.
Scene scene = new Scene(File.ReadAllLines(args.Length > 0 ? args[0] : Path.Combine(AppContext.BaseDirectory, "level.txt")));
Console.WriteLine(scene.Status());
string line;
while ((line = Console.ReadLine()) != null)
{
    if (line.Trim().Length == 0)
    {
        continue;
    }
    try
    {
        Console.WriteLine(scene.Command(line));
    }
    catch (Exception e)
    {
        Console.WriteLine("error: " + (e.InnerException ?? e).Message);
    }
}
PlayerPrefs.Save();
