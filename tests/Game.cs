using System.Collections.Generic;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Drives the game as the start does: scene 0 opens, and each key or click is followed by 5 s of
/// game time, so that the story settles.
/// </summary>
static class Game
{
    static Queue<int> choices = new Queue<int>();

    public static string Screen => Engine.Screen();
    public static int ChoicesLeft => choices.Count;
    public static float Bloom => Scene.manan.postProfile.bloom.settings.bloom.intensity;

    // A line of text on the screen, whole.
    public static bool Shows(string line) => Screen.Contains(": " + line + "\n");

    public static void Start()
    {
        Scene.Start();
        Engine.Run(5);
    }

    public static void Key(string key = "Submit")
    {
        Engine.Frame(key);
        Engine.Run(5);
    }

    public static void Click(string name, float settle = 5)
    {
        var button = Engine.Clickable(name);
        Assert.NotNull(button);
        Engine.Frame(click: button);
        Engine.Run(settle);
    }

    // Through the title to the story's first line, with her or him; the choices are clicked in
    // turn as they show.
    public static void Begin(string who = "her", params int[] route)
    {
        choices = new Queue<int>(route);
        Start();
        Key();
        Key();
        Key();
        Click(who);
    }

    public static void Step()
    {
        if (Engine.Clickable("1") == null) Key();
        else Click(choices.Dequeue().ToString());
    }

    public static void PlayTo(string line)
    {
        for (int step = 0; step < 200 && !Shows(line); step++) Step();
        Assert.True(Shows(line), Screen);
    }
}
