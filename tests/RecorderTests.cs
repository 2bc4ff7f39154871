using System.IO;
using System.Linq;
using NAudio.Wave;
using UnityEngine;
using Xunit;

public class RecorderTests
{
    [Fact]
    public void RecordingATakeAddsALineAndWritesItsWav()
    {
        string voice = Game.Voice();
        Game.Start(voice);
        Game.Find("Button_RECORD").SendMessage("OnPress", true);
        Game.Frames(1);
        int start = (int)(Time.time * 44100);
        Game.Find("Button_RECORD").SendMessage("OnPress", false);
        Game.Wait(2.2f);
        Game.Tap("Button_RECORD");

        Assert.Equal("Record 1", Game.Find("UI Root/Main Camera/BottomPanel/TempListScrollWiev/RecList/Line1/RecordTxt").GetComponent<UILabel>().text);
        Assert.Equal("00:02", GlobalVariables.LastLine.transform.FindChild("LengthTxt").GetComponent<UILabel>().text);
        string wav = Directory.GetFiles(Path.Combine(Game.Data, "temp")).Single();
        Assert.Equal(wav, GlobalVariables.LastLine.GetComponent<LineSoundBank>().RecordPath);

        byte[] bytes = File.ReadAllBytes(wav);
        Assert.Equal(bytes.Length - 8, System.BitConverter.ToInt32(bytes, 4));
        Assert.Equal(bytes.Length - 44, System.BitConverter.ToInt32(bytes, 40));
        WaveFormat format;
        float[] take = Game.Read(wav, out format);
        Assert.Equal(2, format.Channels);
        Assert.Equal(22050, format.SampleRate);
        Assert.Equal(16, format.BitsPerSample);
        Assert.InRange(take.Length / 44100f, 2.15f, 2.21f);
        float[] input = Game.Read(voice, out format);
        // An odd count of floats leaves one over in the stereo clip, which SetData wraps onto sample 0.
        for (int i = 1; i < take.Length; i++)
        {
            Assert.Equal((short)(input[start + i] * 32767) / 32768f, take[i]);
        }
    }
}
