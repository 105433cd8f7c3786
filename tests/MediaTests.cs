/*
 * Runs the start's scene against the recordings folder and PlayerPrefs, drives it with typed
 * commands, and checks audio sources, row widgets and the files on disk. Wav writes a real mono
 * 16-bit WAV into the folder RecPanel_Scr.Folder() names and registers it as saved entry i, so a
 * test must write its entries before StartScene for the lists to show them. Rows, Label, Slider
 * and Button read a list's rows and the named parts of each row. Dispose deletes every mt5_*.wav
 * and the recorded take, so no file carries over into the next test.
 */
using System;
using System.IO;
using System.Linq;
using NAudio.Wave;
using UnityEngine;
using Xunit;

/// <summary>The mic pad, the recordings list, the song list and the visualizer, run from the start.</summary>
public class MediaTests : SceneTest, IDisposable
{
    /// <summary>The folder RecPanel_Scr.Folder() names (made if missing).</summary>
    static string Folder() { return Directory.CreateDirectory(RecPanel_Scr.Folder()).FullName; }

    /// <summary>Saved entry i: a mono PCM WAV of a sine at hz (0: silence) in the folder, unless missing.</summary>
    static string Wav(int i, float seconds, float hz, bool missing = false, int rate = 44100)
    {
        // The mt5_ prefix is what Dispose matches. With missing set, the PlayerPrefs entry still
        // points at this path, so the list gets a row whose file does not exist.
        string name = "mt5_" + i + ".wav", path = Path.Combine(Folder(), name);
        // Writes seconds * rate samples at half amplitude, for example 2 s at 44100 Hz is 88200
        // samples. With hz 0 every sample is sin(0) = 0, which gives silence of the full length.
        if (!missing)
            using (WaveFileWriter w = new WaveFileWriter(path, new WaveFormat(rate, 16, 1)))
                for (int s = 0; s < seconds * rate; s++) w.WriteSample(0.5f * (float)Math.Sin(2 * Math.PI * hz * s / rate));
        // Entries are keyed by index, so entry i replaces whatever a previous call stored under
        // the same i.
        PlayerPrefs.SetString("SavedSampleName_" + i, name);
        PlayerPrefs.SetString("SavedSamplePath_" + i, path);
        return path;
    }

    /// <summary>
    /// Path of the recording a test made. It is set only by the track test, so that Dispose deletes
    /// that file as well.
    /// </summary>
    string take;

    public void Dispose()
    {
        // Folder() recreates the folder if it is missing, so GetFiles does not throw when a test
        // never wrote a file.
        foreach (string f in Directory.GetFiles(Folder(), "mt5_*.wav")) File.Delete(f);
        if (take != null) File.Delete(take);
    }

    /// <summary>
    /// Enumerating a Transform walks a copy of its direct children in order, so the rows come back
    /// in sibling order.
    /// </summary>
    static GameObject[] Rows(string list) { return Find(list).transform.Cast<Transform>().Select(t => t.gameObject).ToArray(); }
    static string Label(GameObject row) { return row.transform.FindChild("Label").GetComponent<UILabel>().text; }
    static UISlider Slider(GameObject row) { return row.transform.FindChild("Slider").GetComponent<UISlider>(); }
    /// <summary>
    /// The play button's texture name, "row play" or "row stop", is how the tests read a row's
    /// state.
    /// </summary>
    static string Button(GameObject row) { return row.transform.FindChild("Play").GetComponent<UITexture>().mainTexture.name; }

    [Fact]
    public void TheMicPadRecordsALoopPlaysItRecordsAnewOnAHoldAndLoopScreenEndsRecording()
    {
        // The test expects this sequence: a click starts recording and shows the bar, a click 2 s
        // later stops it with a clip of 2 to 2.1 s, the next click plays the loop and another
        // stops it.
        StartScene();
        AudioSource source = Find("Mic").GetComponent<AudioSource>();
        UISprite bar = Find("Mic/LAFM_progress_bar").GetComponent<UISprite>();
        Do("click Mic");
        Assert.Equal(1f, bar.alpha);
        Do("wait 2", "click Mic", "wait 0.1");
        Assert.Equal(0f, bar.alpha);
        Assert.InRange(source.clip.length, 2f, 2.1f);
        Do("click Mic", "wait 3");
        Assert.True(source.isPlaying);
        Do("click Mic");
        Assert.False(source.isPlaying);
        // Holding the loaded pad starts a new take. After a 1.5 s hold that LoopScreen ends, the
        // clip is expected to be only 0.4 to 0.6 s long.
        Do("press Mic", "wait 1.5");
        Assert.Equal(1f, bar.alpha);
        Do("click LoopScreen");
        Assert.Equal(0f, bar.alpha);
        Assert.Equal(0, PlayerPrefs.GetInt("Rec"));
        Assert.InRange(source.clip.length, 0.4f, 0.6f);
    }

    [Fact]
    public void HoldingTheEmptyMicPadRecordsAndTheClickAtItsReleaseDoesNotStopIt()
    {
        StartScene();
        UISprite bar = Find("Mic/LAFM_progress_bar").GetComponent<UISprite>();
        // NGUI clicks when a hold ends; the start's release sends no click, so it is sent here.
        Do("press Mic", "wait 1.5", "release Mic");
        Find("Mic").SendMessage("OnClick", null);
        Do("wait 0.5");
        // The bar is still full after the click that follows the release, so that click did not
        // end the take; the explicit click afterwards does.
        Assert.Equal(1f, bar.alpha);
        Do("click Mic", "wait 0.1");
        Assert.Equal(0f, bar.alpha);
        Assert.InRange(Find("Mic").GetComponent<AudioSource>().clip.length, 0.9f, 1.1f);
    }

    [Fact]
    public void RecordingRowsPlayTheirWavsStopSeekAndDeleteTheFileAndRenumber()
    {
        // Entries 0 and 1 have files of 2 s and 3 s, and entry 2 has no file. The rows list the
        // highest index first.
        string first = Wav(0, 2, 440), second = Wav(1, 3, 440);
        Wav(2, 1, 440, missing: true);
        StartScene();
        Do("click RecListButton");
        GameObject[] rows = Rows("RecAnchor");
        Assert.Equal(new[] { "mt5_2.wav", "mt5_1.wav", "mt5_0.wav" }, rows.Select(Label));

        // Play#2 acts on the second row, rows[1], which is entry 1 and its 3-second WAV.
        Do("click RecRow(Clone)/Play#2", "wait 1");
        AudioSource source = rows[1].GetComponent<AudioSource>();
        Assert.True(source.isPlaying);
        Assert.Equal(3f, source.clip.length, 3);
        // The slider follows time divided by length: after 1 s of 3 s it reads about 0.333.
        Assert.Equal(source.time / 3f, Slider(rows[1]).value, 0.01f);
        Assert.Equal("row stop", Button(rows[1]));
        Do("click RecRow(Clone)/Play#2", "wait 0.1");
        Assert.False(source.isPlaying);
        Assert.Equal("row play", Button(rows[1]));
        // Seeking to 0.5 while stopped and then playing starts at 1.5 s of the 3 s clip.
        Do("slide RecRow(Clone)/Slider#2 0.5", "click RecRow(Clone)/Play#2");
        Assert.InRange(source.time, 1.5f, 1.52f);
        Do("click RecRow(Clone)/Play#2");

        // rows[0] is entry 2, whose file is missing: its row gets no clip and stays silent.
        Do("click RecRow(Clone)/Play#1", "wait 0.5");
        Assert.Null(rows[0].GetComponent<AudioSource>().clip);
        Assert.False(rows[0].GetComponent<AudioSource>().isPlaying);

        // Deleting entry 1 removes its file and moves entry 2 down to index 1. Key 2 is removed
        // and entry 0 is left as it was.
        Do("click RecRow(Clone)/Delete#2");
        Assert.False(File.Exists(second));
        Assert.True(File.Exists(first));
        Assert.Equal("mt5_2.wav", PlayerPrefs.GetString("SavedSampleName_1"));
        Assert.False(PlayerPrefs.HasKey("SavedSampleName_2"));
        Assert.Equal(new[] { "mt5_2.wav", "mt5_0.wav" }, Rows("RecAnchor").Select(Label));
    }

    [Fact]
    public void RecordingTheTrackSavesATakeOfWhatPlaysAsTheNewestRecording()
    {
        // A 4000 Hz tone makes what plays easy to recognise in the take.
        Wav(0, 3, 4000);
        StartScene();
        Do("click RecListButton", "click RecRow(Clone)/Play#1", "click RecTrackButton", "wait 2");
        Assert.Equal(1, PlayerPrefs.GetInt("NowRecording"));
        Do("click RecTrackButton", "click RecListButton");
        // The sum is 0 only if both the RecNow and NowRecording flags were cleared.
        Assert.Equal(0, PlayerPrefs.GetInt("RecNow") + PlayerPrefs.GetInt("NowRecording"));
        // The take is saved as entry 1, the next index after the single existing entry.
        take = PlayerPrefs.GetString("SavedSamplePath_1");
        float seconds, rises = 0, last = 0;
        using (WaveFileReader reader = new WaveFileReader(take))
        {
            seconds = (float)reader.TotalTime.TotalSeconds;
            // last is updated after each frame. A frame that goes from negative to non-negative
            // counts one rise, which is once per cycle: 2 s of 4000 Hz gives about 8000 rises, or
            // 4000 per second.
            for (float[] frame; (frame = reader.ReadNextSampleFrame()) != null; last = frame[0])
                if (last < 0 && frame[0] >= 0) rises++;
        }
        Assert.InRange(seconds, 2f, 2.05f);
        Assert.InRange(rises / seconds, 3950, 4050);
        // The newest recording is the first row.
        GameObject newest = Rows("RecAnchor")[0];
        Assert.Equal(Path.GetFileName(take), Label(newest));
        Do("click RecRow(Clone)/Play#1", "wait 0.1");
        Assert.Equal(seconds, newest.GetComponent<AudioSource>().clip.length, 3);
    }

    [Fact]
    public void MoreThanTwentyRecordingsDropTheOldestAndClearEmptiesTheList()
    {
        // Entries 0 to 20 make 21, and only entry 0, the oldest, has a file.
        string oldest = Wav(0, 0.1f, 0);
        for (int i = 1; i <= 20; i++) Wav(i, 0.1f, 0, missing: true);
        StartScene();
        Do("click RecListButton");
        // Opening the list drops entry 0 and deletes its file. Entries 1 to 20 then shift down to
        // 0 to 19, which leaves 20 rows with mt5_20 first.
        Assert.False(File.Exists(oldest));
        Assert.Equal("mt5_1.wav", PlayerPrefs.GetString("SavedSampleName_0"));
        Assert.False(PlayerPrefs.HasKey("SavedSampleName_20"));
        GameObject[] rows = Rows("RecAnchor");
        Assert.Equal(20, rows.Length);
        Assert.Equal("mt5_20.wav", Label(rows[0]));
        Assert.Equal("mt5_1.wav", Label(rows[19]));
        Do("click RecClearButton");
        Assert.Empty(Rows("RecAnchor"));
    }

    [Fact]
    public void SongRowsPlayOneAtATimeWithAFollowingAndSeekingSlider()
    {
        StartScene();
        Do("click SongsButton");
        GameObject[] rows = Rows("SongList");
        Assert.Equal(new[] { "Demo Song 1", "Demo Song 2", "Demo Song 3" }, rows.Select(Label));
        // Dividing by 6 in the slider check treats each demo song as 6 s long.
        AudioSource one = rows[0].GetComponent<AudioSource>(), two = rows[1].GetComponent<AudioSource>();
        Do("click SongRow(Clone)/Play#1", "wait 1");
        Assert.True(one.isPlaying);
        Do("click SongRow(Clone)/Play#2", "wait 1");
        Assert.False(one.isPlaying);
        Assert.True(two.isPlaying);
        Assert.Equal("row play", Button(rows[0]));
        Assert.Equal("row stop", Button(rows[1]));
        Assert.Equal(two.time / 6f, Slider(rows[1]).value, 0.01f);
        Do("click SongRow(Clone)/Play#2");
        Assert.False(two.isPlaying);
        // Setting the value directly while the song is stopped seeks it, and the wait lets the row
        // apply the new value, which gives 3 s of 6.
        Slider(rows[1]).value = 0.5f;
        Do("wait 0.1");
        Assert.Equal(3f, two.time, 3);
        Do("click SongRow(Clone)/Play#2");
        Assert.InRange(two.time, 3f, 3.05f);
    }

    [Fact]
    public void ASongThatPlayedToItsEndPlaysAgainFromTheStart()
    {
        StartScene();
        // Waiting 6 s runs the 6-second song to its end. The test expects the song stopped and the
        // slider back at 0, so the next play starts over from 0.
        Do("click SongsButton", "click SongRow(Clone)/Play#3", "wait 6");
        GameObject row = Rows("SongList")[2];
        AudioSource song = row.GetComponent<AudioSource>();
        Assert.False(song.isPlaying);
        Assert.Equal(0f, Slider(row).value);
        Do("click SongRow(Clone)/Play#3", "wait 1");
        Assert.True(song.isPlaying);
        Assert.InRange(song.time, 1f, 1.05f);
    }

    [Fact]
    public void TheVisualizerLightsTheRowOfAPlayingToneAtAnySampleRateAndStaysDarkInSilence()
    {
        // Entries 0, 1 and 2 become rows[2], rows[1] and rows[0], so Play#3 is the silent WAV and
        // Play#1 is the 22050 Hz tone.
        Wav(0, 3, 0);
        Wav(1, 3, 4000);
        Wav(2, 3, 4000, rate: 22050);
        StartScene();
        UISprite[] bars = Rows("Visualizer_BG").Select(r => r.GetComponent<UISprite>()).ToArray();
        Assert.Equal(10, bars.Length);
        // Rows darken from the middle out: the edge rows keep V_dark (0.4) of C_down's green (0.8).
        Assert.Equal(0.32f, bars[0].color.g, 3);
        Assert.Equal(0.747f, bars[4].color.g, 3);
        // With silence playing, every bar is expected to stay at alpha 0.
        Do("click RecListButton", "click RecRow(Clone)/Play#3", "wait 1");
        Assert.True(Rows("RecAnchor")[2].GetComponent<AudioSource>().isPlaying);
        Assert.All(bars, b => Assert.Equal(0f, b.alpha));
        // 4000 Hz is band 23 of 128 up to 22050 Hz, half the output rate: row 2 holds bands 19 to 27.
        foreach (string play in new[] { "click RecRow(Clone)/Play#1", "click RecRow(Clone)/Play#2" })
        {
            Do(play, "wait 1");
            Assert.Equal(1f, bars[2].alpha);
            // The same 4000 Hz tone at both sample rates must light only row 2, and every other
            // row stays within 0.01 of dark.
            Assert.All(bars.Where((b, i) => i != 2), b => Assert.InRange(b.alpha, 0f, 0.01f));
        }
    }
}
