/*
 * Checks the finer rules the jobs rest on. Each test brings the scene to a state with the Game
 * helpers, then presses keys, clicks or calls scene methods directly, timing each step with
 * Engine.Run. They cover when text boxes and panels ignore input, how choice buttons are laid out
 * and taken, and which sprites blinks pass through and for how long. They also cover the glitch
 * levels, the effects along one long route, and where each story jump lands. A route given to
 * Game.Begin lists the numbers clicked at each set of buttons in turn.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The rules that the jobs rest on.
/// </summary>
public class RuleTests
{
    [Fact]
    public void Boxes_TakeNoKeyWhileTypingOnCancelOrWhileHidden()
    {
        // The first Submit moves to the second line; the one 0.1 s later lands while that line
        // types and must be ignored, or the box would be past "And found someone." a second later.
        Game.Begin();
        Engine.Frame("Submit");
        Engine.Run(0.1f);
        Engine.Frame("Submit");
        Engine.Run(1);
        Assert.True(Game.Shows("And found someone."));

        // Two Cancels open and close the pause; neither may advance the text.
        Game.Key("Cancel");
        Game.Key("Cancel");
        Assert.True(Game.Shows("And found someone."));

        var t = Scene.manan.t;
        // Fed two lines directly; the key sent while the box is inactive must be ignored, and the
        // box must show "two" a second after it is active again.
        t.NewINput(new Queue<string>(new[] { "one", "two" }));
        t.ContinueInput();
        Engine.Run(1);
        t.SetActive(false);
        Game.Key();
        t.SetActive(true);
        Engine.Run(1);
        Assert.True(Game.Shows("two"));
    }

    [Fact]
    public void Choices_AnEmptyThirdIsLeftOutAndASecondClickIgnored()
    {
        Game.Begin("her", 1, 1, 2, 1);
        Game.PlayTo("What about you?");
        Game.Key();
        // An empty third entry gives only two buttons: button 2 is followed in the dump by the
        // mixer line, and there is no button 3.
        Assert.Contains("button 1 \"Me too!\"", Game.Screen);
        Assert.Contains("button 2 \"I don't know.\"\nmixer", Game.Screen);
        Assert.Null(Engine.Clickable("3"));
        // Click asserts the button is found, so button 2 must still be there 0.1 s after the first
        // click, yet the second press must not change the outcome.
        Game.Click("2", 0.1f);
        Game.Click("2");
        Assert.True(Game.Shows("I don't know."));
    }

    [Fact]
    public void Speech_OtherPersonSetsAsWellAsSwitches()
    {
        Game.Begin("her", 1, 1, 2, 1, 1, 2, 2);
        Game.PlayTo("Alright..");
        // Both lines are spoken on the right in the girl's colour, with no switch of speaker
        // between them.
        Assert.Contains($"[Right] {Scene.manan.s.girlColour}: Alright..", Game.Screen);
        Game.Key();
        Assert.Contains($"[Right] {Scene.manan.s.girlColour}: Have my number, at least.", Game.Screen);
    }

    /// <summary>
    /// Each row gives the half frame, when the closed frame shows, and how long it lasts; a closed
    /// time of 0 means the shown sprite is back at the half time, as in the happy row, where
    /// GHblink gives way to the shown sprite by 0.25 s.
    /// </summary>
    [Theory]
    [InlineData("her", Expression.normal, "normalhalf", 0.1f, "normalsleep", 0.3f)]
    [InlineData("her", Expression.happy, "GHblink", 0.2f, "GHblink", 0)]
    [InlineData("her", Expression.look, "lookhalf", 0.2f, "lookblink", 0.4f)]
    [InlineData("him", Expression.oh, "ohalf", 0.2f, "oblink", 0.4f)]
    [InlineData("her", Expression.sleep, "Gsleep", 0.2f, "Gsleep", 0.4f)]
    public void Blink_FramesFollowTheShownSpritesName(string who, Expression e, string half, float halfTime, string closed, float closedTime)
    {
        Game.Begin(who);
        var m = Scene.manan;
        m.blinkk.switchimage(e);
        string shown = m.Person.sprite.name;
        // For the normal row: normalhalf at once, normalsleep by 0.15 s, the shown sprite again by
        // 0.45 s.
        m.StartCoroutine(m.blinkk.blinking());
        Assert.Equal(half, m.Person.sprite.name);
        Engine.Run(halfTime + 0.05f);
        Assert.Equal(closedTime > 0 ? closed : shown, m.Person.sprite.name);
        Engine.Run(closedTime);
        Assert.Equal(shown, m.Person.sprite.name);
    }

    [Fact]
    public void Blink_ASwitchDuringABlinkKeepsTheNewExpression()
    {
        Game.Begin();
        var m = Scene.manan;
        m.blinkk.switchimage(Expression.normal);
        m.StartCoroutine(m.blinkk.blinking());
        // The switch lands 0.05 s into the blink, during its half frame; when the blink ends it
        // must leave Gslant, not the sprite shown when it began.
        Engine.Run(0.05f);
        m.blinkk.switchimage(Expression.slant);
        Engine.Run(1);
        Assert.Equal("Gslant", m.Person.sprite.name);
    }

    [Fact]
    public void FriendBlink_PosesBlinkWithTheFramesOfThePoseLeft()
    {
        Game.Begin();
        var f = Scene.manan.friendblink;
        var image = Scene.manan.Friend;
        // Activated directly so that its sprite can be read.
        image.gameObject.SetActive(true);
        void Sees(float seconds, string sprite)
        {
            Engine.Run(seconds);
            Assert.Equal(sprite, image.sprite.name);
        }
        // From happy: FHhalf by 0.35 s, FHblink by 0.65 s, Fhappy by 0.95 s.
        f.StartCoroutine(f.blinking());
        Sees(0.35f, "FHhalf");
        Sees(0.3f, "FHblink");
        Sees(0.3f, "Fhappy");
        // A change of pose blinks with the frames of the pose being left, FH for happy, then
        // settles on the new pose.
        f.Concern();
        Sees(0.45f, "FHhalf");
        Sees(0.4f, "FHblink");
        Sees(0.2f, "Fconcern");
        f.Scared();
        Sees(0.45f, "FChalf");
        Sees(0.4f, "FCblink");
        Sees(0.2f, "Fscared");
        // Leaving scared for happy runs the FC frames in the other order, blink before half.
        f.Happy();
        Sees(0.45f, "FCblink");
        Sees(0.4f, "FChalf");
        Sees(0.2f, "Fhappy");
        // Hold shows Fhold at once, and a pose set after Hold shows without blink frames.
        f.Hold();
        Sees(0, "Fhold");
        f.Concern();
        Sees(0.45f, "Fconcern");
    }

    [Fact]
    public void IncreaseGlitch_StepsFromEachJitterLevel()
    {
        Game.Begin();
        var m = Scene.manan;
        // The first call also enables all three effects.
        m.IncreaseGlitch();
        Assert.True(m.glitchEffect.enabled && m.analog.enabled && m.digital.enabled);
        Assert.Equal((0.02f, 0.092f), (m.analog.scanLineJitter, m.glitchEffect.intensity));
        m.IncreaseGlitch();
        Assert.Equal((0.069f, 0.2f), (m.analog.scanLineJitter, m.glitchEffect.intensity));
        m.IncreaseGlitch();
        Assert.Equal((0.1f, 0.45f), (m.analog.scanLineJitter, m.glitchEffect.intensity));
        // At the top step the jitter stays at 0.1 while the intensity still rises, from 0.45 to
        // 0.55.
        m.IncreaseGlitch();
        Assert.Equal((0.1f, 0.55f), (m.analog.scanLineJitter, m.glitchEffect.intensity));
        m.TurnOffGlitch();
        Assert.DoesNotContain("glitch", Game.Screen);
    }

    [Fact]
    public void Pause_LocksCancelWhileItFades()
    {
        Game.Begin();
        // The second Cancel comes 0.3 s after the first, while the panel fades, and must be
        // dropped; closing works the same way and leaves timeScale at 1.
        Engine.Frame("Cancel");
        Engine.Run(0.3f);
        Engine.Frame("Cancel");
        Engine.Run(1);
        Assert.Contains("panel pause", Game.Screen);
        Engine.Frame("Cancel");
        Engine.Run(0.3f);
        Engine.Frame("Cancel");
        Engine.Run(1);
        Assert.DoesNotContain("panel pause", Game.Screen);
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void Options_CancelClosesThemOnlyOnceFullyShown()
    {
        Game.Begin();
        Game.Key("Cancel");
        // A Cancel 0.2 s after the click, before the options are fully shown, must be ignored.
        Game.Click("options", 0.2f);
        Engine.Frame("Cancel");
        Engine.Run(1);
        Assert.Contains("panel options", Game.Screen);
        // Once the options are shown, Cancel closes them and gives focus back to resume.
        Game.Key("Cancel");
        Assert.DoesNotContain("panel options", Game.Screen);
        Assert.Contains("panel pause\nbutton resume \"resume\" (focused)", Game.Screen);
    }

    [Fact]
    public void Effects_WhiteoutTheFriendRoomsLoopColoursAndPositionThenVignetteAndGrain()
    {
        Game.Begin("her", 1, 1, 2, 1, 2, 1, 2, 2, 2, 1, 2, 1);
        Game.PlayTo("I feared what would happen if I didn't.");
        Engine.Frame("Submit");
        // The whiteout drives bloom far past the near-1 level checked in J8: above 90, 0.7 s after
        // the Submit.
        Engine.Run(0.7f);
        Assert.True(Game.Bloom > 90);
        Game.PlayTo("And my mind clears.");
        Engine.Frame("Submit");
        // The room loop shifts hue: between 6.5 and 7 at 3.6 s after the Submit, and between -10
        // and -9.5 two seconds later.
        Engine.Run(3.6f);
        var grading = Scene.manan.postProfile.colorGrading.settings.basic;
        Assert.InRange(grading.hueShift, 6.5f, 7f);
        Engine.Run(2);
        Assert.InRange(Scene.manan.postProfile.colorGrading.settings.basic.hueShift, -10f, -9.5f);
        // The friend scenes sound tofriend and use the friend colours, for centred narration and
        // for centred speech.
        Assert.Equal("tofriend", Engine.sounds[^1]);
        Assert.Contains($"text narration [Center] {Scene.manan.t.friendColour}: A good friend", Game.Screen);
        Game.PlayTo("So how've you been?");
        Game.Key();
        Assert.Contains($"text speech [Center] {Scene.manan.s.friendColour}: Great.", Game.Screen);
        Game.PlayTo("She looks relieved.");
        // By the relieved line, grain is on, the vignette reads 0.460 and the mixer is at
        // extremedrown.
        Assert.Contains("grain\nvignette: 0.460", Game.Screen);
        Assert.Contains("mixer: extremedrown", Game.Screen);
    }

    /// <summary>
    /// Each row gives a route, a line shown just before a jump, and a line that must show right
    /// after it.
    /// </summary>
    [Theory]
    [InlineData(new[] { 3 }, "Yeah. Just, one thing -", "It's been great and all,")]
    [InlineData(new[] { 1, 1 }, "Ha, we lasted longer than that -", "Oh, I really gotta go -")]
    [InlineData(new[] { 1, 3 }, "Heh. Just kidding.", "Agh, I'm gonna be late -")]
    [InlineData(new[] { 1, 1 }, "Where'd I put my pants..", "I'd say see ya, but. Well.")]
    [InlineData(new[] { 1, 3, 1 }, "Where are my pants -", "Your pants are on my dresser.")]
    [InlineData(new[] { 1, 3, 1 }, "Thanks!!", "I'd say see ya, but. Well.")]
    [InlineData(new[] { 1, 3, 2 }, "Your pants have magically disappeared.", "Haha, you're real helpful.")]
    [InlineData(new[] { 1, 3, 2 }, "Haha, you're real helpful.", "I'd say see ya, but. Well.")]
    [InlineData(new[] { 1, 3, 3 }, "I think I threw your pants out the window..", "Oh great.")]
    [InlineData(new[] { 1, 2, 1 }, "I hope so.", "I kept meeting her after that,")]
    [InlineData(new[] { 1, 2, 2 }, "I've been told I'm a great cook.", "Argh..")]
    [InlineData(new[] { 1, 2, 3 }, "Bye.", "I kept meeting her after that,")]
    [InlineData(new[] { 1, 1, 2 }, "Bye.", "I kept meeting her after that,")]
    [InlineData(new[] { 1, 1, 3 }, "See ya.", "I kept meeting her after that,")]
    [InlineData(new[] { 1, 1, 2, 1, 1 }, "I'm ready for this relationship to level up.", "Awesome!")]
    [InlineData(new[] { 1, 1, 2, 1, 2, 2 }, "Yeah. Nevermind.", "Awesome!")]
    [InlineData(new[] { 1, 1, 2, 1, 2, 1, 1 }, "Yeah, that sounds good.", "Awesome!")]
    [InlineData(new[] { 1, 1, 2, 1, 2, 1, 2, 1 }, "There's no harm in just keeping in touch..", "After that,")]
    [InlineData(new[] { 1, 1, 2, 1, 2, 1, 2, 2, 1 }, "Why are you fighting instinct!?", "After that,")]
    [InlineData(new[] { 1, 1, 2, 1, 2, 1, 2, 2, 2 }, "I feared what would happen if I didn't.", "After that morning,")]
    [InlineData(new[] { 1, 1, 2, 1, 1, 1 }, "Gotta get my beauty sleep on.", "As much as I've gotten tired of it all,")]
    [InlineData(new[] { 1, 1, 2, 1, 1, 2, 1 }, "I hope you miss me, too.", "I'll miss you.")]
    [InlineData(new[] { 1, 1, 2, 1, 1, 2, 1, 1 }, "You're just following your heart.", "After that,")]
    [InlineData(new[] { 1, 1, 2, 1, 1, 2, 1, 2 }, "No. We can't anymore.", "Have my number, at least.")]
    [InlineData(new[] { 1, 1, 2, 1, 1, 2, 2, 1 }, "Call me anytime.", "After that,")]
    [InlineData(new[] { 1, 1, 2, 1, 1, 2, 2, 2 }, "...", "After that morning,")]
    [InlineData(new[] { 1, 1, 2, 1, 2, 1, 2, 2, 2, 2 }, "turns out, it's near your place.", "So what you up to?")]
    [InlineData(new[] { 1, 1, 2, 1, 2, 1, 2, 2, 2, 1 }, "You too.", "So what you up to?")]
    [InlineData(new[] { 1, 1, 2, 1, 2, 1, 2, 2, 2, 1, 2 }, "so it doesn't matter now.", "Is everything fine?")]
    public void Story_AJumpGoesOnWithTheLineOfItsScene(int[] route, string before, string after)
    {
        Game.Begin("her", route);
        Game.PlayTo(before);
        // One step leaves the before line; if buttons then show, up to three more steps click the
        // remaining route entries. No entry may be left at the end, so each route holds exactly
        // the choices up to the jump.
        Game.Step();
        for (int i = 0; i < 3 && Engine.Clickable("1") != null; i++) Game.Step();
        Assert.True(Game.Shows(after), Game.Screen);
        Assert.Equal(0, Game.ChoicesLeft);
    }
}
