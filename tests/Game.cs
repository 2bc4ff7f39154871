using System;
using System.IO;
using NAudio.Wave;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the program as the host does (boot, then frames at 60 per second) in a fresh data folder,
/// and drives it through the engine stand-in's input and SendMessage.
/// </summary>
static class Game
{
    public const float Frame = 1f / 60;
    public static string Data;

    /// <summary>A fresh start; keepData restarts on the same data folder.</summary>
    public static void Start(string microphone = null, bool keepData = false)
    {
        Engine.Reset();
        GlobalVariables.FullScreenBannerShow = GlobalVariables.RecordStarted = GlobalVariables.FirstRecordHasBeenRecorded = false;
        GlobalVariables.WasRecording = GlobalVariables.WasPlaying = GlobalVariables.BottomPanelReady = false;
        GlobalVariables.LastLine = null;
        GlobalVariables.AmountOfRecords = 0;
        GlobalVariables.ChoosedMicrophone = 1;
        OverdubBtn.TempClip = null;
        if (!keepData) Data = Path.Combine(Path.GetTempPath(), "mic-tests", Guid.NewGuid().ToString("N"));
        Settings.PersistentDataPath = Data;
        Settings.MicrophoneInput = microphone;
        Engine.Boot();
        Frames(1);
    }

    public static void Frames(int n)
    {
        for (int i = 0; i < n; i++) Engine.Step(Frame);
    }

    public static void Wait(float seconds)
    {
        Frames((int)Math.Round(seconds * 60));
    }

    public static GameObject Find(string name)
    {
        GameObject found = GameObject.Find(name);
        Assert.True(found != null, "no active " + name);
        return found;
    }

    public static T Get<T>(string name)
    {
        return Find(name).GetComponent<T>();
    }

    /// <summary>A key for one frame, then frames for the command it sets to run.</summary>
    public static void Key(string key)
    {
        Input.PressKey(key);
        Frames(5);
    }

    /// <summary>What the program prints while act runs.</summary>
    public static string Output(Action act)
    {
        TextWriter old = Console.Out;
        StringWriter text = new StringWriter();
        Console.SetOut(text);
        try
        {
            act();
        }
        finally
        {
            Console.SetOut(old);
        }
        return text.ToString();
    }

    /// <summary>Press, a frame, release and click, then a frame.</summary>
    public static void Tap(string name)
    {
        GameObject target = Find(name);
        target.SendMessage("OnPress", true);
        Frames(1);
        target.SendMessage("OnPress", false);
        target.SendMessage("OnClick");
        Frames(1);
    }

    /// <summary>A mono 44.1 kHz WAV of the given samples, as the microphone's input.</summary>
    public static string Wav(string name, float[] samples, int rate = 44100, int channels = 1)
    {
        string path = Path.Combine(Path.GetTempPath(), "mic-tests", "input" + Environment.ProcessId, name);
        Directory.CreateDirectory(Path.GetDirectoryName(path));
        using (var writer = new WaveFileWriter(path, new WaveFormat(rate, 16, channels)))
        {
            writer.WriteSamples(samples, 0, samples.Length);
        }
        return path;
    }

    /// <summary>A sawtooth voice: each sample differs from the next.</summary>
    public static string Voice(float seconds = 6)
    {
        float[] s = new float[(int)(44100 * seconds)];
        for (int i = 0; i < s.Length; i++) s[i] = ((i * 7) % 2000) / 2000f - 0.5f;
        return Wav("voice.wav", s);
    }

    /// <summary>The samples of a 16-bit WAV as floats, as NAudio reads them.</summary>
    public static float[] Read(string path, out WaveFormat format)
    {
        using (var reader = new WaveFileReader(path))
        {
            format = reader.WaveFormat;
            ISampleProvider provider = reader.ToSampleProvider();
            float[] all = new float[reader.SampleCount * format.Channels];
            int read = provider.Read(all.AsSpan());
            Array.Resize(ref all, read);
            return all;
        }
    }
}
