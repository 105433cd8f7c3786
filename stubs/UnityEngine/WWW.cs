// Stand-in for the Unity engine (not the engine): the constructor reads a file:// URL from disk, or
// waits for a real GET of an http(s) URL (the machine's proxy settings apply), so the request is
// done when it returns. GetAudioClip decodes PCM WAV bytes.
using System;
using System.IO;
using System.Net.Http;
using NAudio.Wave;

namespace UnityEngine
{
    public class WWW
    {
        readonly string url;
        public string error { get; private set; }
        public byte[] bytes { get; private set; }
        public bool isDone { get { return true; } }
        public float progress { get { return 1f; } }

        public WWW(string url)
        {
            this.url = url;
            try
            {
                Uri uri = new Uri(url);
                if (uri.IsFile)
                    bytes = File.ReadAllBytes(uri.LocalPath);
                else
                    using (HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) })
                    {
                        HttpResponseMessage response = client.GetAsync(uri).GetAwaiter().GetResult();
                        bytes = response.Content.ReadAsByteArrayAsync().GetAwaiter().GetResult();
                        if (!response.IsSuccessStatusCode) error = (int)response.StatusCode + " " + response.ReasonPhrase;
                    }
            }
            catch (Exception e)
            {
                error = e.Message;
            }
        }

        /// <summary>The clip held in the PCM WAV bytes; an empty clip when they are not one.</summary>
        public AudioClip GetAudioClip(bool threeD, bool stream, AudioType audioType)
        {
            string name = Path.GetFileNameWithoutExtension(url);
            try
            {
                using (WaveFileReader reader = new WaveFileReader(new MemoryStream(bytes)))
                {
                    ISampleProvider samples = reader.ToSampleProvider();
                    int channels = reader.WaveFormat.Channels;
                    float[] data = new float[reader.SampleCount * channels];
                    int read = samples.Read(data);
                    AudioClip clip = AudioClip.Create(name, read / channels, channels, reader.WaveFormat.SampleRate, stream);
                    clip.SetData(data, 0);
                    return clip;
                }
            }
            catch (Exception e)
            {
                Debug.LogError("Cannot decode " + url + ": " + e.Message);
                return AudioClip.Create(name, 0, 1, AudioSettings.outputSampleRate, stream);
            }
        }
    }
}
