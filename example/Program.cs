// Starts the game on the UnityEngine stand-in: loads "menu", then reads its input line by line. Each line
// names the keys or buttons to hold ("space", "escape", "r", "Fire1"; none is fine) and ends with the
// seconds to run, as in "space 0.1" or "3". After each line it prints the level, the texts on screen and
// the scene's objects by name.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

Levels.Register();
Host.Load("menu");
Print();
for (string line; !Application.quitRequested && (line = Console.ReadLine()) != null;)
{
    var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    if (words.Length == 0) continue;
    var keys = words[..^1];
    foreach (var key in keys) Input.Hold(key);
    var frames = Math.Round(double.Parse(words[^1], CultureInfo.InvariantCulture) * 60);
    for (var i = 0; i < frames && !Application.quitRequested; i++) Host.Frame(1 / 60f);
    foreach (var key in keys) Input.Release(key);
    Console.WriteLine($"> {line}");
    Print();
}
if (Application.quitRequested) Console.WriteLine("The game quit.");

static void Print()
{
    Console.WriteLine($"level: {Application.loadedLevelName}");
    foreach (var text in Host.Objects.Select(g => g.GetComponent<GUIText>()).Where(t => t != null))
        Console.WriteLine($"  \"{text.text}\"");
    var names = Host.Objects.GroupBy(g => g.name);
    Console.WriteLine("  objects: " + string.Join(", ", names.Select(n => $"{n.Key} x{n.Count()}")));
}
