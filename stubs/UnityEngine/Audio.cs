// Stand-in for the Unity engine's audio (a host program, not rebuilt): clips as sample arrays, a
// source that keeps time but makes no sound, the one microphone fed from the file MICROPHONE_INPUT
// names, and WWW loading file:// URLs. Decoding is NAudio.Core's (WAV, resampling) and NLayer's (MP3).
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using NAudio.Wave;
using NAudio.Wave.SampleProviders;

namespace UnityEngine
{
    public enum AudioType { WAV, MPEG }

    public class AudioClip : Object
    {
        float[] data = new float[0];
        /// <summary>A microphone clip reads its frames from the input signal, from this frame on.</summary>
        float[] signal;
        int signalStart;

        public int samples { get; private set; }
        public int channels { get; private set; }
        public int frequency { get; private set; }
        public float length { get { return frequency == 0 ? 0 : samples / (float)frequency; } }

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            return new AudioClip { name = name, samples = lengthSamples, channels = channels, frequency = frequency, data = new float[lengthSamples * channels] };
        }

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool _3D, bool stream)
        {
            return Create(name, lengthSamples, channels, frequency, stream);
        }

        internal static AudioClip FromSignal(string name, int lengthSamples, int frequency, float[] signal, int start)
        {
            AudioClip clip = Create(name, 0, 1, frequency, false);
            clip.samples = lengthSamples;
            clip.signal = signal;
            clip.signalStart = start;
            return clip;
        }

        internal static AudioClip FromData(string name, float[] data, int channels, int frequency)
        {
            return new AudioClip { name = name, samples = data.Length / channels, channels = channels, frequency = frequency, data = data };
        }

        /// <summary>Reads from offsetSamples frames on, wrapping around the clip's end.</summary>
        public bool GetData(float[] buffer, int offsetSamples)
        {
            int total = samples * channels;
            if (total == 0) return false;
            int start = offsetSamples * channels;
            for (int i = 0; i < buffer.Length; i++)
            {
                int j = (start + i) % total;
                buffer[i] = signal == null ? data[j] : j + signalStart < signal.Length ? signal[j + signalStart] : 0;
            }
            return true;
        }

        /// <summary>Writes from offsetSamples frames on, wrapping around the clip's end.</summary>
        public bool SetData(float[] buffer, int offsetSamples)
        {
            int total = samples * channels;
            if (total == 0) return false;
            if (signal != null)
            {
                data = new float[total];
                GetData(data, 0);
                signal = null;
            }
            int start = offsetSamples * channels;
            for (int i = 0; i < buffer.Length; i++) data[((start + i) % total + total) % total] = buffer[i];
            return true;
        }

        /// <summary>Interleaved samples of a WAV or MP3 file.</summary>
        internal static float[] Decode(string path, AudioType type, out int channels, out int frequency)
        {
            if (type == AudioType.MPEG)
            {
                using (var mp3 = new NLayer.MpegFile(path))
                {
                    channels = mp3.Channels;
                    frequency = mp3.SampleRate;
                    return ReadAll(block => mp3.ReadSamples(block, 0, block.Length));
                }
            }
            using (var wav = new WaveFileReader(path))
            {
                ISampleProvider provider = wav.ToSampleProvider();
                channels = wav.WaveFormat.Channels;
                frequency = wav.WaveFormat.SampleRate;
                return ReadAll(block => provider.Read(block));
            }
        }

        internal static float[] ReadAll(Func<float[], int> read)
        {
            var result = new List<float>();
            float[] block = new float[8192];
            int count;
            while ((count = read(block)) > 0) result.AddRange(new ArraySegment<float>(block, 0, count));
            return result.ToArray();
        }
    }

    /// <summary>Keeps time: isPlaying from Play until the clip's length has passed, not while paused.</summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        bool playing, paused;
        float started, pausedAt;

        public bool isPlaying { get { return playing && !paused && clip != null && Time.time - started < clip.length; } }

        public void Play()
        {
            playing = true;
            paused = false;
            started = Time.time;
        }

        public void Stop() { playing = paused = false; }

        public void Pause()
        {
            if (!isPlaying) return;
            paused = true;
            pausedAt = Time.time;
        }

        public void UnPause()
        {
            if (!paused) return;
            paused = false;
            started += Time.time - pausedAt;
        }
    }

    public static class AudioSettings
    {
        public static int outputSampleRate { get { return 44100; } }
    }

    /// <summary>One device when MICROPHONE_INPUT names a file: it hears that file as if it began playing when the program started.</summary>
    public static class Microphone
    {
        static string loadedPath;
        static int loadedFrequency;
        static float[] loadedSignal;

        public static string[] devices
        {
            get { return string.IsNullOrEmpty(Settings.MicrophoneInput) ? new string[0] : new[] { Path.GetFileName(Settings.MicrophoneInput) }; }
        }

        /// <summary>A mono clip of lengthSec * frequency frames holding what the microphone hears from now on.</summary>
        public static AudioClip Start(string deviceName, bool loop, int lengthSec, int frequency)
        {
            return AudioClip.FromSignal("Microphone", lengthSec * frequency, frequency, Signal(frequency), (int)(Time.time * frequency));
        }

        public static void End(string deviceName) { }

        /// <summary>The input file mixed to mono and resampled to frequency.</summary>
        static float[] Signal(int frequency)
        {
            string path = Settings.MicrophoneInput;
            if (path == loadedPath && frequency == loadedFrequency) return loadedSignal;
            int channels, rate;
            float[] data = AudioClip.Decode(path, path.ToLowerInvariant().EndsWith(".mp3") ? AudioType.MPEG : AudioType.WAV, out channels, out rate);
            float[] mono = new float[data.Length / channels];
            for (int i = 0; i < mono.Length; i++)
            {
                for (int c = 0; c < channels; c++) mono[i] += data[i * channels + c] / channels;
            }
            if (rate != frequency)
            {
                byte[] bytes = MemoryMarshal.AsBytes(mono.AsSpan()).ToArray();
                var source = new RawSourceWaveStream(bytes, 0, bytes.Length, WaveFormat.CreateIeeeFloatWaveFormat(rate, 1));
                var resampler = new WdlResamplingSampleProvider(source.ToSampleProvider(), frequency);
                mono = AudioClip.ReadAll(block => resampler.Read(block));
            }
            loadedPath = path;
            loadedFrequency = frequency;
            loadedSignal = mono;
            return mono;
        }
    }

    /// <summary>Loads file:// URLs only; a malformed URL or a missing file gives error.</summary>
    public class WWW
    {
        readonly string path;

        public WWW(string url)
        {
            if (!url.StartsWith("file://")) error = "Malformed URL: " + url;
            else if (!File.Exists(url.Substring(7))) error = "Couldn't open file " + url.Substring(7);
            else path = url.Substring(7);
        }

        public string error { get; private set; }
        public float progress { get { return 1f; } }

        public AudioClip GetAudioClip(bool threeD, bool stream, AudioType audioType)
        {
            int channels, frequency;
            float[] data = AudioClip.Decode(path, audioType, out channels, out frequency);
            return AudioClip.FromData(Path.GetFileNameWithoutExtension(path), data, channels, frequency);
        }
    }
}
