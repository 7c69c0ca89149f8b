/*
 * Checks each of the game's jobs end to end. A test brings up a fresh scene, mostly through
 * Game.Begin, then sends keys, clicks or bare Engine frames and waits with Engine.Run. It then
 * reads the text dump of the screen, the list of sounds played, and fields on the scene's objects.
 * Sound lists are compared from their first entry, so they must start empty for each test. Tests
 * run one at a time, since the assembly attribute disables parallel runs and the Game helpers keep
 * their route queue in static state.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// One test a job of the game.
/// </summary>
public class JobTests
{
    /// <summary>
    /// The title's line; J1 and J12 compare the title text with it or with its first ten
    /// characters.
    /// </summary>
    const string First = "I woke up next to you again.";

    [Fact]
    public void J1_TitleTypesItsLineAndStepsOnByKeys()
    {
        // Scene.Start alone, with no settling time, so the frames below are the only time that
        // passes.
        Scene.Start();
        for (int i = 0; i < 10; i++) Engine.Frame();
        Assert.Equal(First.Substring(0, 10), Scene.title.text.text);
        // The first key shows the whole line and the image credit, and the sound list must still
        // be empty.
        Game.Key();
        Assert.True(Game.Shows(First));
        Assert.Contains("image author", Game.Screen);
        Assert.Empty(Engine.sounds);
        Game.Key();
        Assert.True(Game.Shows("I woke up.."));
        Assert.DoesNotContain("image author", Game.Screen);
        Game.Key();
        Assert.True(Game.Shows("..."));
        Game.Key();
        Assert.True(Game.Shows("I woke up next to      or      ?"));
        Assert.Contains("button her \"her\"\nbutton him \"him\"", Game.Screen);
        Game.Key();
        // The list holds three continuefx entries, one fewer than the four keys sent since the
        // empty check.
        Assert.Equal(new[] { "continuefx", "continuefx", "continuefx" }, Engine.sounds);
    }

    [Fact]
    public void J2_HimFadesTheTitleOutAndStartsTheStoryWithBlink2()
    {
        Game.Start();
        Game.Key();
        Game.Key();
        Game.Key();
        // A half-second settle leaves the fade under way, so the fadedown mixer state is still in
        // the dump; the Run(5) below finishes the change to the story.
        Game.Click("him", 0.5f);
        Assert.Equal("him", Scene.manan.her);
        Assert.Equal("herhimsfx", Engine.sounds.Last());
        Assert.Contains("mixer: fadedown", Game.Screen);
        Engine.Run(5);
        Assert.DoesNotContain("panel title", Game.Screen);
        Assert.IsType<blink2>(Scene.manan.Person.GetComponent<blink>());
        Assert.IsType<blink2>(Scene.manan.blinkk);
        Assert.False(Scene.manan.s.Girl);
        Assert.Contains("mixer: fadeup", Game.Screen);
        Assert.DoesNotContain("glitch", Game.Screen);
        // The scan-line jitter must not move over a further second, so no glitch animation runs at
        // the story's start.
        float jitter = Scene.manan.analog.scanLineJitter;
        Engine.Run(1);
        Assert.Equal(jitter, Scene.manan.analog.scanLineJitter);
        Assert.True(Game.Shows("I moved to a new place recently,"));
    }

    [Fact]
    public void J3_NarrationShowsLineByLineThenTheNextScene()
    {
        Game.Begin();
        // Narration lines dump as kind, alignment, colour and text; the first story line is white
        // and centred.
        Assert.Contains("text narration [Center] RGBA(1.000, 1.000, 1.000, 1.000): I moved", Game.Screen);
        Game.Key();
        Assert.True(Game.Shows("And found someone."));
        Game.Key();
        Assert.True(Game.Shows("I woke up next to her again."));
        Assert.Contains("image Person: Gsleep", Game.Screen);
    }

    [Fact]
    public void J4_SpeechShowsWhoSpeaks()
    {
        // One route entry, so PlayTo clicks choice 1 at the first set of buttons and then keys on
        // to "Hi.".
        Game.Begin("him", 1);
        Game.PlayTo("Hi.");
        var s = Scene.manan.s;
        Assert.Contains($"text speech [Left] {s.playerColour}: Hi.", Game.Screen);
        Game.Key();
        Assert.Contains($"text speech [Right] {s.guyColour}: Hey.", Game.Screen);
    }

    [Fact]
    public void J5_AClickedChoiceLeadsTheStory()
    {
        Game.Begin();
        // The route is empty, so Game.Step would dequeue from an empty queue and throw; only keys
        // are sent until button 1 shows, at most 20 times.
        for (int i = 0; i < 20 && Engine.Clickable("1") == null; i++) Game.Key();
        Assert.Contains("button 1 \"Hi.\"\nbutton 2 \"That was pretty good.\"\nbutton 3 \"You should get going.\"", Game.Screen);
        Game.Click("2");
        // The click records the chosen number, removes the buttons and shows the chosen line.
        Assert.Equal(2, Scene.manan.t.ChoiceChosen);
        Assert.Null(Engine.Clickable("1"));
        Assert.True(Game.Shows("That was pretty good."));
    }

    [Theory]
    [InlineData("Before it was too late.", new[] { 1, 1, 2, 3 })]
    [InlineData("everything began to remind me of her.", new[] { 1, 1, 2, 1, 1, 1, 1 })]
    [InlineData("Years pass.", new[] { 1, 1, 2, 1, 1, 1, 2, 2 })]
    [InlineData("I'm not sure.", new[] { 1, 1, 2, 1, 1, 1, 2, 1, 1, 1, 2 })]
    [InlineData("Yeah, I'm good.", new[] { 1, 1, 2, 1, 2, 1, 2, 2, 2, 3, 2, 1 })]
    public void J6_EachRouteEndsOnTheEndingPanel(string on, int[] route)
    {
        Game.Begin("her", route);
        Game.PlayTo(on);
        // Up to 40 more steps look for the ending panel; if it never shows, the loop stops quietly
        // and the drown mixer check below fails with the dump.
        for (int step = 0; step < 40 && !Game.Screen.Contains("panel ending"); step++) Game.Step();
        Assert.Contains("mixer: drown", Game.Screen);
        // A Submit on the ending panel must bring its alpha to 1 within half a second.
        Engine.Frame("Submit");
        Engine.Run(0.5f);
        Assert.Equal(1, Scene.manan.ending.alpha);
    }

    [Fact]
    public void J7_ExpressionsWakeAndBlink()
    {
        Game.Begin("her", 1);
        // Seven keys from the first line lead to where the next Submit starts the wake-up: Gsleep
        // at once, normalhalf after 0.6 s, Gnormal a second later.
        for (int i = 0; i < 7; i++) Game.Key();
        var person = Scene.manan.Person;
        Engine.Frame("Submit");
        Assert.Equal("Gsleep", person.sprite.name);
        Engine.Run(0.6f);
        Assert.Equal("normalhalf", person.sprite.name);
        Engine.Run(1);
        Assert.Equal("Gnormal", person.sprite.name);
        Game.PlayTo("Hi.");
        Engine.Frame("Submit");
        Assert.Equal("GHblink", person.sprite.name);
        Engine.Run(0.25f);
        Assert.Equal("Ghappy", person.sprite.name);
        // Called directly, outside the story, to check the sprite it sets.
        Scene.manan.blinkk.Gempty2switch();
        Assert.Equal("GEmpty2", person.sprite.name);
    }

    [Fact]
    public void J8_BackgroundsFadeAndTheLoopsTakeTheirTime()
    {
        Scene.Start();
        Assert.Contains("image City", Game.Screen);
        // 1.1 s in, the bloom is near full and the jitter lies between 0.055 and 0.06; one second
        // more brings the bloom near zero.
        Engine.Run(1.1f);
        Assert.True(Game.Bloom > 0.95f);
        Assert.InRange(Scene.manan.analog.scanLineJitter, 0.055f, 0.06f);
        Engine.Run(1);
        Assert.True(Game.Bloom < 0.05f);

        // Begin starts the scene again; route 1, 1, 2 reaches "Bye.".
        Game.Begin("her", 1, 1, 2);
        Game.PlayTo("Bye.");
        Engine.Frame("Submit");
        // 5.6 s after the Submit past "Bye.", the bloom is near full, the city shows and the
        // person is gone; five seconds more bring the bloom down.
        Engine.Run(5.6f);
        Assert.True(Game.Bloom > 0.95f);
        Assert.Contains("image City", Game.Screen);
        Assert.DoesNotContain("image Person", Game.Screen);
        Engine.Run(5);
        Assert.True(Game.Bloom < 0.05f);
    }

    [Fact]
    public void J9_SoundsSnapshotsAndTheMusic()
    {
        Game.Begin("her", 1, 1, 2);
        // Begin's three keys and the her click make exactly these four sounds.
        Assert.Equal(new[] { "continuefx", "continuefx", "continuefx", "herhimsfx" }, Engine.sounds);
        int music = Scene.manan.music.timeSamples;
        Game.PlayTo("I kept meeting her after that,");
        // Skip(4) drops those four; reaching the line must add exactly the alarm and the door
        // slam.
        Assert.Equal(new[] { "alarm", "doorslam" }, Engine.sounds.Skip(4));
        // The music position must have grown, so the music plays on through the scene.
        Assert.True(Scene.manan.music.timeSamples > music);
        Assert.Contains("mixer: fadeup", Game.Screen);
    }

    [Fact]
    public void J10_CancelPausesWithResumeFocused()
    {
        Game.Begin();
        Game.Key("Cancel");
        Assert.Contains("panel pause\nbutton resume \"resume\" (focused)", Game.Screen);
        Assert.Equal(0, Time.timeScale);
        // A Submit while paused must not move the text box, which stays on its first typed
        // character, "A".
        Engine.Frame("Submit");
        Engine.Run(5);
        Assert.Equal("A", Scene.manan.t.text.text);
        // Resume does not restore time at once: timeScale is still 0 half a second after the click
        // and 1 by 0.8 s.
        Game.Click("resume", 0.5f);
        Assert.Equal(0, Time.timeScale);
        Engine.Run(0.3f);
        Assert.Equal(1, Time.timeScale);
        Assert.DoesNotContain("panel pause", Game.Screen);
        Engine.Run(1);
        Assert.True(Game.Shows("And found someone."));
    }

    [Fact]
    public void J11_OptionsOpenFromPauseAndBackReturnsFocus()
    {
        Game.Begin();
        Game.Key("Cancel");
        // A one-second settle lets the panel change finish before the dump is read.
        Game.Click("options", 1);
        Assert.Contains("panel options\nbutton back \"back\"", Game.Screen);
        Game.Click("back", 1);
        Assert.DoesNotContain("panel options", Game.Screen);
        Assert.Contains("button resume \"resume\" (focused)", Game.Screen);
    }

    [Fact]
    public void J12_RestartBringsTheTitleBackWithTheMusicWhereItWas()
    {
        Game.Begin();
        Game.Key("Cancel");
        // Read before restart, so the title's music can be checked to carry on from this point.
        int music = Scene.manan.music.timeSamples;
        // 0.2 s after restart, time runs again, the title is back with 5 to 15 characters typed,
        // and the music has moved forward by at most 44100 samples.
        Game.Click("restart", 0.2f);
        Assert.Equal(1, Time.timeScale);
        Assert.Contains("panel title", Game.Screen);
        Assert.DoesNotContain("panel pause", Game.Screen);
        Assert.InRange(Scene.title.text.text.Length, 5, 15);
        Assert.InRange(Scene.manan.music.timeSamples, music, music + 44100);
        Engine.Run(1);
        Assert.True(Game.Shows(First));
    }

    [Fact]
    public void J13_QuitForgetsTheMusicAndEnds()
    {
        Game.Begin();
        // A non-zero stored value, so the reset to 0 on quit can be seen.
        PlayerPrefs.SetInt("audiotime", 1000);
        Game.Key("Cancel");
        Game.Click("quit");
        Assert.Equal(0, PlayerPrefs.GetInt("audiotime"));
        Assert.True(Engine.quit);
    }
}
