using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

/// <summary>
/// Records the track: sits beside the AudioListener and keeps what it outputs while recOutput is
/// set (pauser clears it while paused, so a take skips the pause). RecTrack starts a take, and
/// ends it as a WAV file in the recordings list.
/// </summary>
public class AudioListenerRecorder : MonoBehaviour
{
    public bool recOutput;

    List<float> take;
    int channels = 2;

    void OnAudioFilterRead(float[] data, int channels)
    {
        if (recOutput && take != null)
        {
            take.AddRange(data);
            this.channels = channels;
        }
    }

    /// <summary>
    /// The first press starts a take; the next ends it, writes it into the recordings folder and
    /// saves it under the next free SavedSampleName_N / SavedSamplePath_N, so the list shows it first.
    /// </summary>
    public void RecTrack()
    {
        bool start = take == null;
        recOutput = start;
        PlayerPrefs.SetInt("RecNow", start ? 1 : 0);
        PlayerPrefs.SetInt("NowRecording", start ? 1 : 0);
        if (start)
        {
            take = new List<float>();
            return;
        }

        string folder = Directory.CreateDirectory(RecPanel_Scr.Folder()).FullName;
        string name = "Track_" + DateTime.Now.ToString("yyyyMMdd_HHmmss_fff") + ".wav";
        string path = Path.Combine(folder, name);
        WriteWav(path, take.ToArray(), channels, AudioSettings.outputSampleRate);
        take = null;

        int num = 0;
        while (PlayerPrefs.HasKey("SavedSampleName_" + num)) num++;
        PlayerPrefs.SetString("SavedSampleName_" + num, name);
        PlayerPrefs.SetString("SavedSamplePath_" + num, path);
    }

    /// <summary>Interleaved samples from -1 to 1 as a 16-bit PCM WAV file.</summary>
    static void WriteWav(string path, float[] samples, int channels, int frequency)
    {
        using (BinaryWriter writer = new BinaryWriter(File.Create(path)))
        {
            writer.Write(new[] { 'R', 'I', 'F', 'F' });
            writer.Write(36 + samples.Length * 2);
            writer.Write(new[] { 'W', 'A', 'V', 'E', 'f', 'm', 't', ' ' });
            writer.Write(16);
            writer.Write((short)1);
            writer.Write((short)channels);
            writer.Write(frequency);
            writer.Write(frequency * channels * 2);
            writer.Write((short)(channels * 2));
            writer.Write((short)16);
            writer.Write(new[] { 'd', 'a', 't', 'a' });
            writer.Write(samples.Length * 2);
            foreach (float sample in samples)
            {
                writer.Write((short)(Mathf.Clamp(sample, -1f, 1f) * short.MaxValue));
            }
        }
    }
}
