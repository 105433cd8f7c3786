/*
 * Runs the start's scene with typed commands and checks pads, piano keys, effect routing, mixer
 * floats, tool panels, tutorials, skin, pause and mute. The helpers read the AudioSource, texture
 * name, widget alpha or mixer group name of an object found by name.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.Audio;
using Xunit;

/// <summary>Pads, piano, effects, tool panels, skin, tutorial and pause, through the start's scene.</summary>
public class PlayTests : SceneTest
{
    static AudioSource Source(string name) { return Find(name).GetComponent<AudioSource>(); }
    static string Texture(string name) { return Find(name).GetComponent<UITexture>().mainTexture.name; }
    static float Alpha(string name) { return Find(name).GetComponent<UIWidget>().alpha; }
    static string Group(string name) { return Source(name).outputAudioMixerGroup.name; }

    [Fact]
    public void ANewPadJoinsAtTheClocksTauAndLoopScreenStopsEveryPlayer()
    {
        StartScene();
        Do("click A1", "wait 1.5", "click B3");
        Engine.Frame(Commands.FrameTime);
        Assert.True(Source("B").isPlaying);
        // B3, started 1.5 s after A1, is expected within 0.05 s of A's time, so it joins on the
        // shared clock.
        Assert.InRange(Source("B").time - Source("A").time, -0.05f, 0.05f);
        Do("click LoopScreen");
        Assert.False(Source("A").isPlaying || Source("B").isPlaying);
        // Stopping also switches the pad's texture to its off skin and clears its PlayerPrefs key.
        Assert.Equal("skin loop off 1", Texture("B3"));
        Assert.Equal(0, PlayerPrefs.GetInt("B3"));
    }

    [Fact]
    public void PianoKeysPlayOncePerTouchDragOrHardwarePress()
    {
        StartScene();
        AudioSource piano = Source("12Keys");
        Do("drag key2/12Keys_key_collider1 over", "wait 0.1");
        Assert.Equal("key on", Texture("key2"));
        Do("drag key2/12Keys_key_collider1 out", "wait 0.1");
        Assert.Equal("key off", Texture("key2"));
        Do("key X down", "wait 0.1", "key X up", "wait 0.1");
        // The drag and the X key each played one shot, in that order.
        Assert.Equal(new[] { "piano1_2", "piano1_3" }, piano.oneShots.Select(c => c.name));
        // key1 is bound to Z and Q: a second key down while held plays nothing, either key up releases.
        Do("key Q down", "key Z down", "wait 0.1");
        // Only one piano1_1 plays, because the Z down came while Q still held key1.
        Assert.Equal(1, piano.oneShots.Count(c => c.name == "piano1_1"));
        Do("key Q up", "wait 0.1");
        Assert.Equal("key off", Texture("key1"));
    }

    [Fact]
    public void TheFXButtonOpensTheFXWindowClosingToolPanelsAndATapClosesIt()
    {
        StartScene();
        Do("click MinusTwo", "click FXbtnsprt");
        Assert.False(Find("MinusTwo").GetComponent<PanelSwitcher>().isActive);
        Assert.Null(Find("MinusTwoPanel"));
        Assert.Equal(new[] { 1f, 1f, 1f, 0f }, new[] { "ButtonsAnchorFX", "fxbg", "fxall", "mainall" }.Select(Alpha));
        Assert.NotNull(Find("Trigger"));
        Assert.Equal("skin menu 3", Texture("FXbtnsprt"));
        Do("click FXbtnsprt");
        Assert.Equal(new[] { 0f, 0f, 0f, 1f }, new[] { "ButtonsAnchorFX", "fxbg", "fxall", "mainall" }.Select(Alpha));
        Assert.Null(Find("Trigger"));
    }

    [Fact]
    public void EffectSwitchesRouteEverySourceThroughOneEffectGroup()
    {
        StartScene();
        Do("click FXbtnsprt", "click Delay");
        // Distinct collapses the groups to a single name only if every listed source uses "m3
        // delay".
        Assert.Equal(new[] { "m3 delay" }, new[] { "A", "F", "FX1", "Mic" }.Select(Group).Distinct());
        Do("click Flanger");
        Assert.Equal("m2 flanger", Group("C"));
        Assert.Equal(new[] { "skin fx 2", "skin fx 4", "skin fx 7" }, new[] { "Delay", "Filter", "Flanger" }.Select(Texture));
        // The static flags show that exactly one effect is on at a time.
        Assert.True(FXSwitcher_FX.FXFX && !FXSwitcher_Delay.FXDelay && !FXSwitcher_Biquad.FXBiquad);
        // While SEFX is held, FX2 moves to the "him2 flanger" group, and it goes back when SEFX is
        // released.
        Do("press SEFX");
        Assert.Equal("him2 flanger", Group("FX2"));
        Do("release SEFX");
        Assert.Equal("m2 flanger", Group("FX2"));
        // A second click turns Filter off again, which sends sources back to "m0 dry".
        Do("click Filter", "click Filter");
        Assert.Equal("m0 dry", Group("A"));
        Assert.Equal("skin fx 4", Texture("Filter"));
        Assert.False(FXSwitcher_Biquad.FXBiquad);
    }

    [Fact]
    public void MixerEffectsSetTheirMixersFloats()
    {
        StartScene();
        Mixer mixer = Find("Main Camera").GetComponent<Mixer>();
        // Each call writes named floats on the mixer behind a group. GetFloat returning true
        // confirms that each name exists there.
        mixer.biquad(800f, 0.3f);
        mixer.flanger(2f, 0.7f);
        mixer.delay(300f, 0.4f);
        mixer.distortion(0.6f);
        float value;
        var expected = new[] { (mixer.m[1], "Cut", 800f), (mixer.m[1], "Res", 0.3f), (mixer.m[2], "Rate", 2f), (mixer.m[2], "Depth", 0.7f),
                               (mixer.m[3], "Delay", 300f), (mixer.m[3], "Decay", 0.4f), (mixer.main, "Dist", 0.6f) };
        foreach ((AudioMixerGroup group, string name, float v) in expected)
        {
            Assert.True(group.audioMixer.GetFloat(name, out value));
            Assert.Equal(v, value);
        }
    }

    [Fact]
    public void HoldingTheTriggerRewindsPlayingPadsAndRestartsTheClock()
    {
        StartScene();
        Do("click A1", "wait 1", "click FXbtnsprt", "press Trigger", "wait 1");
        // While Trigger is held, pads and the clock stay within 0.21 s of zero, and after release
        // they run on.
        Assert.InRange(Source("A").time, 0f, 0.21f);
        Assert.InRange(Find("Clock").GetComponent<PresetScr>().tau, 0f, 0.21f);
        Do("release Trigger", "wait 1");
        Assert.InRange(Source("A").time, 1f, 1.3f);
    }

    [Fact]
    public void AToolButtonTogglesItsPanelAndTheSideTutorialsShowOnce()
    {
        // Marking the main tutorial done lets the side tutorials show on first use.
        PlayerPrefs.SetInt("mainTutor", 1);
        StartScene();
        Do("click Tempo");
        Assert.NotNull(Find("TempoPanel"));
        Assert.Equal("skin menu 7", Texture("Tempo"));
        Assert.Equal(1f, Alpha("Tutorial"));
        Assert.NotNull(Find("TutUpTools"));
        // After dismissing, closing and reopening Tempo shows the panel without its tutorial
        // again.
        Do("press Tutorial", "click Tempo", "click Tempo");
        Assert.Null(Find("TutUpTools"));
        Assert.Equal(0f, Alpha("Tutorial"));
        Do("click Tempo", "click FXbtnsprt");
        Assert.NotNull(Find("TutFX"));
        Do("press Tutorial", "click Trigger");
        Assert.NotNull(Find("TutTrigger"));
        // Each side tutorial stores 1 under its own key once it has shown.
        Assert.Equal(new[] { 1, 1, 1 }, new[] { "toolsTutor", "fxTuror", "triggerTutor" }.Select(PlayerPrefs.GetInt));
    }

    [Fact]
    public void TheSkinIsAppliedAtStartAndAgainOnPress()
    {
        StartScene();
        Assert.Equal("skin loop off 5", Texture("F4"));
        Assert.Equal("skin shot off 2", Texture("FX12"));
        Assert.Equal("main-background@2x", Find("Background").GetComponent<UISprite>().spriteName);
        Assert.Equal(0.827f, Find("Title").GetComponent<UILabel>().color.g);
        Assert.Equal(0f, Alpha("Krutilka-Slider"));
        Assert.Equal("fx-bg-scroll@2x", Find("Knob").GetComponent<UISprite>().spriteName);
        // The skin is overwritten here so that pressing Skin has something to restore.
        Find("F4").GetComponent<ScrButton>().OffTexture = Tex("other");
        Find("Background").GetComponent<UISprite>().spriteName = "other";
        Do("press Skin");
        Assert.Equal("skin loop off 5", Texture("F4"));
        Assert.Equal("main-background@2x", Find("Background").GetComponent<UISprite>().spriteName);
    }

    [Fact]
    public void TheTutorialStepsThroughOnFirstLaunchAndRestartTutorSwitchesItBackOn()
    {
        StartScene();
        string[] shown = { "TutLoops", "TutSkins", "TutRecTrack", "TutRecLoop" };
        for (int step = 0; step < 4; step++)
        {
            // Exactly one step is shown at a time. mainTutor becomes 1 only while the last step is
            // shown.
            Assert.Equal(shown[step], shown.Single(s => Find(s) != null));
            Assert.Equal(step == 3 ? 1 : 0, PlayerPrefs.GetInt("mainTutor"));
            Do("press Tutorial");
        }
        Assert.Equal(0f, Alpha("Tutorial"));
        Assert.Equal("skin tutor 2", Texture("TutLock"));
        // TutLock switches the tutorial back on: mainTutor returns to 0 and the first step shows.
        Do("click TutLock");
        Assert.Equal(1f, Alpha("Tutorial"));
        Assert.NotNull(Find("TutLoops"));
        Assert.Equal(0, PlayerPrefs.GetInt("mainTutor"));
    }

    [Fact]
    public void PauseStopsEverythingAndATapResumesThePadsThatPlayed()
    {
        StartScene();
        Find("Main Camera").GetComponent<AudioListenerRecorder>().recOutput = true;
        // A1 plays, C1 is clicked on and then off, and FX1 is pressed, so after resuming only A is
        // expected to play.
        Do("click A1", "click C1", "click C1", "press FX1", "wait 1", "click PauseButton");
        Assert.Equal(1f, Alpha("PauseScreen"));
        Assert.False(Source("A").isPlaying || Source("C").isPlaying || Source("FX1").isPlaying);
        Assert.False(Find("Main Camera").GetComponent<AudioListenerRecorder>().recOutput);
        float time = Source("A").time;
        Do("wait 2", "click PauseScreen");
        Assert.True(Source("A").isPlaying);
        Assert.False(Source("C").isPlaying);
        // A resumes at the time it paused, not 2 s later.
        Assert.InRange(Source("A").time, time, time + 0.05f);
        Assert.True(Find("Main Camera").GetComponent<AudioListenerRecorder>().recOutput);
        Assert.Equal(1, PlayerPrefs.GetInt("RecNow"));
    }

    [Fact]
    public void GAndHOrAnInterstitialMuteAndUnmuteOnlyWhatWasUnmuted()
    {
        StartScene();
        // FX2 is muted before G, so H must leave it muted.
        Source("FX2").mute = true;
        Do("key G down");
        Assert.True(Source("A").mute && Source("Mic").mute);
        Do("key H down", "wait 0.1");
        Assert.False(Source("A").mute);
        // The G and H keys sound no piano key.
        Assert.Empty(Source("12Keys").oneShots);
        Assert.True(Source("FX2").mute);
        bool mutedDuringAd = false;
        // The handler records A's mute during the ad. The check relies on Impression firing within
        // Show, and on A being unmuted again once Show returns.
        System.Action seen = () => mutedDuringAd = Source("A").mute;
        AMEvents.Ad.Interstitial.Impression += seen;
        AMEvents.Ad.Interstitial.Show();
        AMEvents.Ad.Interstitial.Impression -= seen;
        Assert.True(mutedDuringAd);
        Assert.False(Source("A").mute);
    }

    [Fact]
    public void AOneShotPadPlaysFromTheStartAndIsLitWhilePlaying()
    {
        StartScene();
        // The second press restarts the one-shot, so time is back near 0.
        Do("press FX5", "wait 0.5", "press FX5");
        Assert.InRange(Source("FX5").time, 0f, 0.05f);
        Assert.Equal("skin shot on 1", Texture("FX5"));
        // After 1.1 s more the one-shot has ended and its pad shows the off texture.
        Do("wait 1.1");
        Assert.False(Source("FX5").isPlaying);
        Assert.Equal("skin shot off 1", Texture("FX5"));
    }
}
