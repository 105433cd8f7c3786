/*
 * Builds a scene by hand with one player, four pads and the loop clock, and checks that tapping
 * pads plays, switches and pauses the player's looping clips in step with the clock's tau. Build
 * assigns its fields inside the Engine.Load callback, runs one frame, and only then calls Initer
 * on the player.
 */
using UnityEngine;
using Xunit;

public class PadTests : SceneTest
{
    GameObject player, clock;
    Player script;

    /// <summary>A Player "A" with pads A1..A4, each with its indicator, and the loop clock.</summary>
    void Build()
    {
        Engine.Load(() =>
        {
            clock = new GameObject("clock");
            Add<PresetScr>(clock);
            player = new GameObject("A") { tag = "ABC" };
            Add<AudioSource>(player).loop = true;
            script = Add<Player>(player);
            script.preset = clock;
            for (int i = 1; i <= 4; i++)
            {
                // Pad i gets a 4-second clip named loop i and slot i - 1, the same index Pad(i)
                // uses.
                script.ac[i - 1] = Clip("loop" + i);
                GameObject pad = Child(player, "A" + i);
                Add<UITexture>(pad);
                ScrButton button = Add<ScrButton>(pad);
                button.OnTexture = Tex("on");
                button.OffTexture = Tex("off");
                // The indicator is the pad's first child and starts hidden. The test reads it with
                // GetChild(0).
                Child(pad, "indicator").SetActive(false);
            }
        });
        Engine.Frame(1f / 60f);
        script.Initer();
    }

    GameObject Pad(int i) { return player.transform.GetChild(i - 1).gameObject; }

    [Fact]
    public void TappingPadsPlaysSwitchesAndPausesTheirLoops()
    {
        Build();
        Engine.Run(1f);
        float tau = clock.GetComponent<PresetScr>().tau;
        Tap(Pad(1));
        Engine.Frame(1f / 60f);
        AudioSource source = player.GetComponent<AudioSource>();
        Assert.True(source.isPlaying);
        Assert.Same(script.ac[0], source.clip);
        Assert.Equal(1f, source.volume);
        Assert.Equal(1f, source.pitch);
        Assert.InRange(source.time, tau, tau + 0.1f);
        Assert.Equal("on", Pad(1).GetComponent<UITexture>().mainTexture.name);
        Assert.True(Pad(1).transform.GetChild(0).gameObject.activeSelf);

        // Switching pads swaps the clip without stopping, turns pad 1 off and stores 0 under its
        // name A1.
        Tap(Pad(2));
        Engine.Frame(1f / 60f);
        Assert.Same(script.ac[1], source.clip);
        Assert.True(source.isPlaying);
        Assert.Equal("off", Pad(1).GetComponent<UITexture>().mainTexture.name);
        Assert.False(Pad(1).transform.GetChild(0).gameObject.activeSelf);
        Assert.Equal(0, PlayerPrefs.GetInt("A1"));
        Assert.Equal("on", Pad(2).GetComponent<UITexture>().mainTexture.name);

        // Tapping the lit pad again stops both the source and the script's isPlaying.
        Tap(Pad(2));
        Engine.Frame(1f / 60f);
        Assert.False(source.isPlaying);
        Assert.False(script.isPlaying);
        Assert.Equal("off", Pad(2).GetComponent<UITexture>().mainTexture.name);
    }
}
