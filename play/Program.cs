using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;

// The host's part: scene 0 opens and frames run in game time. Each line of input then gives a key,
// a click or a wait on the next frame, and the screen prints once the story has settled.
Scene.Start();
Engine.Run(5);
Console.Write(Engine.Screen());
string line;
while (!Engine.quit && (line = Console.ReadLine()) != null)
{
    line = line.Trim();
    float span = 5;
    if (line == "")
    {
        Engine.Frame("Submit");
    }
    else if (line == "esc")
    {
        Engine.Frame("Cancel");
    }
    else if (line.StartsWith("wait "))
    {
        span = float.Parse(line.Substring(5), CultureInfo.InvariantCulture);
    }
    else if (Engine.Clickable(line) is Button button)
    {
        Engine.Frame(click: button);
    }
    else
    {
        Console.WriteLine("no button " + line + " shows");
        continue;
    }
    Engine.Run(span);
    if (!Engine.quit) Console.Write(Engine.Screen());
}
