/*
 * Drives the recorder scene end to end through the Game helper and checks each saved take sample
 * by sample against the microphone input it was fed. Record presses the record button and returns
 * the input sample index where the take should start. Take waits five frames, then reads both the
 * input voice and the last line's WAV. Run counts how many consecutive take samples equal that
 * input after 16-bit quantization, optionally with a constant noise added. Tests chain Run calls
 * to show where a take splits into parts, such as around an ad pause or an overdub.
 */
using System;
using System.IO;
using System.Linq;
using NAudio.Wave;
using UnityEngine;
using Xunit;

public class RecordingTests
{
    [Fact]
    public void RecordingATakeAddsALineAndWritesItsWav()
    {
        string voice = Game.Voice();
        Game.Start(voice);
        int start = Record();
        Game.Wait(2.2f);
        Game.Tap("Button_RECORD");

        Assert.Equal("Record 1", Game.Get<UILabel>("UI Root/Main Camera/BottomPanel/TempListScrollWiev/RecList/Line1/RecordTxt").text);
        Assert.Equal("00:02", GlobalVariables.LastLine.transform.FindChild("LengthTxt").GetComponent<UILabel>().text);
        string wav = Assert.Single(Directory.GetFiles(Path.Combine(Game.Data, "temp")));
        Assert.Equal(wav, GlobalVariables.LastLine.GetComponent<LineSoundBank>().RecordPath);
        byte[] bytes = File.ReadAllBytes(wav);
        // A 44-byte header is expected: the RIFF size at offset 4 covers everything after the
        // first 8 bytes, and the data size at offset 40 covers everything after byte 44.
        Assert.Equal(bytes.Length - 8, BitConverter.ToInt32(bytes, 4));
        Assert.Equal(bytes.Length - 44, BitConverter.ToInt32(bytes, 40));
        // Offsets 22, 24 and 34 hold channel count, sample rate and bits per sample, so the file
        // must be 16-bit stereo at 22050 Hz.
        Assert.Equal((2, 22050, 16), (BitConverter.ToInt16(bytes, 22), BitConverter.ToInt32(bytes, 24), BitConverter.ToInt16(bytes, 34)));
        float[] input;
        float[] take = Take(voice, out input);
        // Stereo at 22050 Hz gives 44100 floats per second, so the 2.2 second wait should give
        // about 97000 floats.
        Assert.InRange(take.Length / 44100f, 2.15f, 2.21f);
        // An odd count of floats leaves one over in the stereo clip, which SetData wraps onto sample 0.
        Assert.Equal(take.Length - 1, Run(take, 1, input, start + 1));
    }

    [Fact]
    public void AnAdPausesRecordingAndTappingPausePanelResumesIntoOneTake()
    {
        string voice = Game.Voice();
        Game.Start(voice);
        MicrophoneRecord recorder = Game.Get<MicrophoneRecord>("Button_RECORD");
        int start = Record();
        Game.Wait(1.5f);
        // The banner ad is raised mid-take, and the one-second wait that follows it must not reach
        // the file.
        AlraTec.Ad.Banner.Raise();
        Assert.True(recorder.Paused);
        Assert.True(GlobalVariables.FullScreenBannerShow);
        Game.Wait(1);
        // Taken before the panel click, this input index is where the second part of the take
        // should pick up.
        int resume = (int)(Time.time * 44100);
        Game.Find("PausePanel").SendMessage("OnClick");
        Assert.True(recorder.Recording && !recorder.Paused);
        Assert.False(GlobalVariables.FullScreenBannerShow || GlobalVariables.WasRecording);
        Assert.Null(GameObject.Find("PausePanel"));
        Game.Wait(1.5f);
        Game.Tap("Button_RECORD");

        float[] input;
        float[] take = Take(voice, out input);
        // The take must be two runs back to back: the first from the start, the second from
        // resume. Their lengths plus the skipped leading float equal the whole take, so the paused
        // second is absent.
        int first = Run(take, 1, input, start + 1);
        int second = Run(take, first + 1, input, resume);
        Assert.InRange(first, 1.48f * 44100, 1.5f * 44100);
        Assert.InRange(second, 1.48f * 44100, 1.5f * 44100);
        Assert.Equal(first + 1 + second, take.Length);

        // This starts a new take, and an interstitial pauses it just as the banner did.
        Game.Tap("Button_RECORD");
        AlraTec.Ad.Interstitial.Raise();
        Assert.True(recorder.Paused && GlobalVariables.FullScreenBannerShow);
        Game.Tap("PausePanel");
        Assert.False(recorder.Paused || GlobalVariables.FullScreenBannerShow);

        // Stopped under the ad, the next take counts its time and the panel leaves it running.
        AlraTec.Ad.Banner.Raise();
        Game.Tap("Button_RECORD");
        start = Record();
        Game.Wait(1.2f);
        Game.Tap("PausePanel");
        Game.Tap("Button_RECORD");
        take = Take(voice, out input);
        // Only a lower bound is checked: at least 1.2 seconds of the take match the input from its
        // start.
        Assert.InRange(Run(take, 1, input, start + 1), 1.2f * 44100, take.Length);

        // After a scene reload only the new controller hears the ad.
        Engine.Reset();
        Engine.Boot();
        Game.Frames(1);
        // Splitting the captured log on the marker gives two pieces only when it is logged exactly
        // once.
        Assert.Equal(2, Game.Output(() => AlraTec.Ad.Banner.Raise()).Split("Banner click").Length);
    }

    [Fact]
    public void OverdubSavesTheFirstPartFollowedByTheSecondEachWithTheNoiseOnce()
    {
        string voice = Game.Voice();
        Game.Start(voice);
        // 100 stereo frames give 200 floats, all 0.1, set as the noise of slot 0, which belongs to
        // the microphone selected at start.
        AudioClip noise = AudioClip.Create("Noise", 100, 2, 22050, false);
        noise.SetData(Enumerable.Repeat(0.1f, 200).ToArray(), 0);
        Game.Get<GlobalVariables>("GlobalVar").MicrophoneSounds[0] = noise;
        int start = Record();
        Game.Wait(1);
        int resume = (int)(Time.time * 44100);
        Game.Find("Button_OVERDUB").SendMessage("OnClick");
        Game.Wait(1);
        Game.Tap("Button_RECORD");

        float[] input;
        float[] take = Take(voice, out input);
        int first = Run(take, 1, input, start + 1, 0.1f);
        // The second part's first float may hold its wrapped last one (the odd-count quirk).
        int second = Run(take, first + 2, input, resume + 1, 0.1f);
        Assert.InRange(first, 0.97f * 44100, 1f * 44100);
        Assert.InRange(second, 0.97f * 44100, 1f * 44100);
        // The two runs plus two uncounted floats make the whole take, so both parts land in one
        // file, each with the 0.1 noise added once rather than twice.
        Assert.Equal(take.Length, first + 2 + second);
        Assert.Equal(1, Game.Find("RecList").transform.childCount);
        // Overdub keeps the single existing line instead of adding one, and its temporary clip is
        // cleared afterwards.
        Assert.Null(OverdubBtn.TempClip);

        // Overdubbed under an ad, the new part still counts its time.
        Record();
        Game.Wait(1);
        AlraTec.Ad.Banner.Raise();
        Game.Find("Button_OVERDUB").SendMessage("OnClick");
        Game.Wait(1);
        Game.Tap("PausePanel");
        Game.Tap("Button_RECORD");
        // Both one-second parts are kept across the ad, giving about two seconds in total.
        Assert.InRange(Take(voice, out input).Length / 44100f, 1.95f, 2.1f);
    }

    [Fact]
    public void ChoosingTheNextMicrophoneAddsItsNoiseLoopedOverTheTake()
    {
        string voice = Game.Voice();
        Game.Start(voice);
        AudioClip noise = AudioClip.Create("Noise", 100, 2, 22050, false);
        float[] data = new float[200];
        // A ramp instead of a constant makes the check below sensitive to where the noise loop
        // restarts.
        for (int i = 0; i < data.Length; i++) data[i] = i / 1000f;
        noise.SetData(data, 0);
        Game.Get<GlobalVariables>("GlobalVar").MicrophoneSounds[1] = noise;
        Game.Wait(0.3f);
        // ButtonRight selects microphone 2, whose noise sits at slot 1, and the choice is stored
        // under fmicNumber.
        Game.Tap("ButtonRight");
        Game.Frames(1);
        Assert.Equal(2, GlobalVariables.ChoosedMicrophone);
        Assert.Equal(2, PlayerPrefs.GetInt("fmicNumber"));

        int start = Record();
        Game.Wait(1);
        Game.Tap("Button_RECORD");
        float[] input;
        float[] take = Take(voice, out input);
        for (int i = 1; i < take.Length; i++)
        {
            // The 200-float noise loops by take index, so take[i] carries data[i % 200]. For
            // example, take[250] should be input[start + 250] plus 0.05, quantized to 16 bits.
            Assert.Equal((short)((input[start + i] + data[i % 200]) * 32767) / 32768f, take[i]);
        }

        // Four presses from 2 stop at 4, so the selection does not go past the fourth microphone.
        for (int i = 0; i < 4; i++) Game.Tap("ButtonRight");
        Assert.Equal(4, GlobalVariables.ChoosedMicrophone);
        Game.Tap("ButtonLeft");
        Assert.Equal(3, GlobalVariables.ChoosedMicrophone);
        // With microphone 3 selected, the scroll view sits at x = -600.
        Assert.Equal(new Vector3(-600, 60, 0), Game.Find("ScrollView").transform.localPosition);
        for (int i = 0; i < 3; i++) Game.Key("8");
        Assert.Equal(1, GlobalVariables.ChoosedMicrophone);
        // At microphone 1 the left button is gone, and key 9 brings it back.
        Assert.Null(GameObject.Find("ButtonLeft"));
        Game.Key("9");
        Assert.Equal(2, GlobalVariables.ChoosedMicrophone);
        Game.Find("ButtonLeft");
    }

    [Fact]
    public void WithoutAMicrophoneRecordingRecordsNothingAndSaysSo()
    {
        Game.Start();
        string output = Game.Output(() =>
        {
            Game.Tap("Button_RECORD");
            Game.Wait(1);
            Game.Tap("Button_RECORD");
        });
        // With no voice there is no input: the recorder logs that, adds no line and never creates
        // the temp folder.
        Assert.Contains("Microphone not Connected", output);
        Assert.Equal(0, Game.Find("RecList").transform.childCount);
        Assert.False(Directory.Exists(Path.Combine(Game.Data, "temp")));
    }

    [Fact]
    public void RecordingStopsItselfAtMaxRecordingTime()
    {
        Game.Start(Game.Voice());
        MicrophoneRecord recorder = Game.Get<MicrophoneRecord>("Button_RECORD");
        // With a one-second limit, the take is still running at 0.7 s, has stopped on its own by
        // 1.2 s, and still leaves a line.
        recorder.MaxRecordingTime = 1;
        Game.Tap("Button_RECORD");
        Game.Wait(0.7f);
        Assert.True(recorder.Recording);
        Game.Wait(0.5f);
        Assert.False(recorder.Recording);
        Assert.Equal("Record 1", GlobalVariables.LastLine.transform.FindChild("RecordTxt").GetComponent<UILabel>().text);
    }

    [Fact]
    public void QuittingDeletesTheTempTakes()
    {
        Game.Start(Game.Voice());
        Game.Tap("Button_RECORD");
        Game.Wait(0.5f);
        Game.Tap("Button_RECORD");
        Game.Frames(5);
        string temp = Path.Combine(Game.Data, "temp");
        Assert.Single(Directory.GetFiles(temp));
        // Quitting removes the whole temp folder, not just its files.
        Engine.Quit();
        Assert.False(Directory.Exists(temp));
    }

    /// <summary>Presses record; returns the index of the input sample the take starts at.</summary>
    static int Record()
    {
        // Recording starts on a press and a release one frame apart. The returned index is the
        // current time times 44100 floats per second, so 1.5 s gives 66150.
        GameObject button = Game.Find("Button_RECORD");
        button.SendMessage("OnPress", true);
        Game.Frames(1);
        button.SendMessage("OnPress", false);
        return (int)(Time.time * 44100);
    }

    static float[] Take(string voice, out float[] input)
    {
        WaveFormat format;
        // Waits five frames after the stop before reading; the wave format out value is discarded.
        Game.Frames(5);
        input = Game.Read(voice, out format);
        return Game.Read(GlobalVariables.LastLine.GetComponent<LineSoundBank>().RecordPath, out format);
    }

    /// <summary>How many samples of the take from at are the input from from, as saved to 16 bits.</summary>
    static int Run(float[] take, int at, float[] input, int from, float noise = 0)
    {
        int n = 0;
        // Counting stops at the first mismatch or at the end of the take, so a run measures one
        // contiguous stretch. Each input value is quantized as (short)(x * 32767) / 32768, so 0.5
        // becomes 16383 / 32768.
        while (at + n < take.Length && take[at + n] == (short)((input[from + n] + noise) * 32767) / 32768f)
        {
            n++;
        }
        return n;
    }
}
