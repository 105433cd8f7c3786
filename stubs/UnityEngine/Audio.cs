// Stand-in for the Unity engine (not the engine): clips with samples, sources whose time advances
// with the frames, the listener's mix of what plays now (handed to its scripts each frame) and its
// spectrum, mixers that store their values, and a microphone that records silence. No sound is output.
using System;
using System.Collections.Generic;
using NAudio.Dsp;

namespace UnityEngine
{
    public sealed class AudioClip : Object
    {
        float[] data;
        public int samples { get; private set; }
        public int channels { get; private set; }
        public int frequency { get; private set; }
        public float length { get { return frequency == 0 ? 0 : samples / (float)frequency; } }

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            return new AudioClip { name = name, samples = lengthSamples, channels = channels, frequency = frequency, data = new float[lengthSamples * channels] };
        }

        /// <summary>Interleaved samples from the given sample frame on.</summary>
        public bool GetData(float[] buffer, int offsetSamples)
        {
            Array.Copy(data, offsetSamples * channels, buffer, 0, Math.Min(buffer.Length, data.Length - offsetSamples * channels));
            return true;
        }

        public bool SetData(float[] buffer, int offsetSamples)
        {
            Array.Copy(buffer, 0, data, offsetSamples * channels, Math.Min(buffer.Length, data.Length - offsetSamples * channels));
            return true;
        }

        internal float Sample(int frame, int channel)
        {
            return frame < 0 || frame >= samples ? 0 : data[frame * channels + Math.Min(channel, channels - 1)];
        }
    }

    public class AudioSource : Behaviour
    {
        class Voice { public AudioClip clip; public float time; }

        public AudioClip clip;
        public float volume = 1f;
        public float pitch = 1f;
        public float panStereo;
        public bool mute;
        public bool loop;
        public Audio.AudioMixerGroup outputAudioMixerGroup;

        float mTime;
        bool playing, paused;
        readonly List<Voice> voices = new List<Voice>();

        public float time
        {
            get { return mTime; }
            set { mTime = clip == null ? 0 : Mathf.Clamp(value, 0, clip.length); }
        }

        public bool isPlaying { get { return playing || voices.Count > 0; } }

        /// <summary>The one-shot clips sounding now.</summary>
        public IEnumerable<AudioClip> oneShots { get { foreach (Voice v in voices) yield return v.clip; } }

        /// <summary>Plays the clip from the current time, or from the start when it is at its end.</summary>
        public void Play() { if (clip != null && mTime >= clip.length) mTime = 0; playing = clip != null; paused = false; }
        /// <summary>Rewinds what played; a stopped source keeps the time it was given.</summary>
        public void Stop() { if (playing || paused) mTime = 0; playing = paused = false; voices.Clear(); }
        public void Pause() { paused = playing; playing = false; }
        public void UnPause() { if (paused) playing = true; paused = false; }
        public void PlayOneShot(AudioClip oneShot) { if (oneShot != null) voices.Add(new Voice { clip = oneShot }); }

        internal void Advance(float deltaTime)
        {
            if (playing)
            {
                mTime += deltaTime * pitch;
                if (mTime >= clip.length)
                {
                    if (loop && clip.length > 0) mTime %= clip.length;
                    else { mTime = clip.length; playing = false; }
                }
            }
            foreach (Voice v in voices) v.time += deltaTime;
            voices.RemoveAll(v => v.time >= v.clip.length);
        }

        /// <summary>Adds what this source outputs in the last frames before now, at the output rate, channels interleaved.</summary>
        internal void Mix(float[] buffer, int channels)
        {
            if (mute || !isActiveAndEnabled) return;
            if (playing) MixClip(buffer, channels, clip, mTime, pitch);
            foreach (Voice v in voices) MixClip(buffer, channels, v.clip, v.time, 1f);
        }

        /// <summary>
        /// Each output frame reads the clip at its own frequency, going back from its time at the
        /// given rate, between two of its samples linearly.
        /// </summary>
        void MixClip(float[] buffer, int channels, AudioClip c, float at, float rate)
        {
            int frames = buffer.Length / channels;
            for (int i = 0; i < frames; i++)
            {
                double position = (at - (double)(frames - i) * rate / AudioSettings.outputSampleRate) * c.frequency;
                int frame = (int)Math.Floor(position);
                float part = (float)(position - frame);
                for (int channel = 0; channel < channels; channel++)
                    buffer[i * channels + channel] += volume * ((1 - part) * c.Sample(frame, channel) + part * c.Sample(frame + 1, channel));
            }
        }
    }

    public enum FFTWindow { Rectangular, BlackmanHarris }

    public enum AudioType { UNKNOWN, WAV }

    public static class AudioSettings
    {
        public static int outputSampleRate { get { return 44100; } }
    }

    public class AudioListener : Behaviour
    {
        /// <summary>The last frames of the mix before now, stereo interleaved: the playing, unmuted sources at the output rate.</summary>
        internal static float[] Output(int frames)
        {
            float[] mix = new float[frames * 2];
            foreach (AudioSource source in Object.FindObjectsOfType(typeof(AudioSource))) source.Mix(mix, 2);
            return mix;
        }

        /// <summary>
        /// Magnitudes of numSamples bands from 0 to half the output rate, from the mix that the
        /// listener outputs now on that channel (numSamples a power of two).
        /// </summary>
        public static float[] GetSpectrumData(int numSamples, int channel, FFTWindow window)
        {
            int n = numSamples * 2;
            float[] mix = Output(n);
            Complex[] fft = new Complex[n];
            for (int i = 0; i < n; i++)
                fft[i].X = mix[i * 2 + channel] * (window == FFTWindow.BlackmanHarris ? (float)FastFourierTransform.BlackmanHarrisWindow(i, n) : 1f);
            FastFourierTransform.FFT(true, (int)Math.Log(n, 2), fft);
            float[] spectrum = new float[numSamples];
            for (int i = 0; i < numSamples; i++)
                spectrum[i] = (float)Math.Sqrt(fft[i].X * fft[i].X + fft[i].Y * fft[i].Y);
            return spectrum;
        }
    }

    /// <summary>A device that records silence; the clip's filled length is the time since Start.</summary>
    public static class Microphone
    {
        static AudioClip recording;
        static float started;

        public static AudioClip Start(string deviceName, bool loop, int lengthSec, int frequency)
        {
            started = Time.time;
            recording = AudioClip.Create("Microphone", lengthSec * frequency, 1, frequency, false);
            return recording;
        }

        public static void End(string deviceName) { recording = null; }

        public static int GetPosition(string deviceName)
        {
            return recording == null ? 0 : Math.Min(recording.samples, (int)((Time.time - started) * recording.frequency));
        }
    }
}

namespace UnityEngine.Audio
{
    public class AudioMixer : Object
    {
        readonly Dictionary<string, float> values = new Dictionary<string, float>();

        public bool SetFloat(string name, float value) { values[name] = value; return true; }
        public bool GetFloat(string name, out float value) { return values.TryGetValue(name, out value); }
    }

    public class AudioMixerGroup : Object
    {
        public AudioMixer audioMixer;
    }
}
