/*
 * Drives the sound-file browser end to end. Each test makes a fresh folder of audio files, starts
 * the program and points the browser's saved path at that folder. It then opens the browser from a
 * sound button and checks the rows listed, the path shown and the clip loaded. Rows are tapped
 * with the engine's pointer at screen positions, so the list's own press, drag and release
 * handling decides between a tap and a scroll, while buttons get SendMessage.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class FileBrowserTests
{
    static string Open(params string[] wavs)
    {
        string dir = Path.Combine(Path.GetTempPath(), "mic-tests", "lafs-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(dir);
        foreach (string wav in wavs)
        {
            // Path.Combine keeps only a rooted last part, so although Game.Wav puts plain names
            // under its own input folder, these absolute paths land straight in dir.
            Game.Wav(Path.Combine(dir, wav), new float[44100]);
        }
        Game.Start();
        // Set after Game.Start, which switches the data folder; PlayerPrefs rereads its file
        // whenever that folder changes, so a key set earlier would be lost.
        PlayerPrefs.SetString("LAFS_path", dir + "/");
        return dir;
    }

    static string[] Labels()
    {
        return Game.Find("LAFS_slider_Anchor").transform.Cast<Transform>()
            .Select(row => row.FindChild("LAFS_element_Label").GetComponent<UILabel>().text).ToArray();
    }

    static string Way()
    {
        return Game.Get<UILabel>("LAFS_label_way").text;
    }

    static void TapRow(string label)
    {
        Game.Frames(3);
        // Rows are 80 screen pixels apart, the first at y 570, which is 210 pixels above centre;
        // the row at index 2 is tapped at y 410, and a missing label gives index -1 and y 650.
        Vector2 at = new Vector2(640, 570 - 80 * Array.IndexOf(Labels(), label));
        Input.SetPointer(true, at);
        Game.Frames(2);
        Input.SetPointer(false, at);
        Game.Frames(5);
    }

    [Fact]
    public void LoadSoundPutsTheChosenWavOrMp3OnPlaySound()
    {
        string dir = Open();
        // Stereo at 16 kHz: the 16000 interleaved values make 8000 frames, the clip's sample count
        // checked below.
        Game.Wav(Path.Combine(dir, "tone.wav"), new float[16000], 16000, 2);
        File.Copy(Path.Combine(AppContext.BaseDirectory, "data", "beep.mp3"), Path.Combine(dir, "beep.mp3"));
        AudioSource play = Game.Get<AudioSource>("PlaySound");
        Game.Tap("LoadSound");
        Assert.True(Game.Find("LAFS_Panel").activeSelf);
        Assert.Null(GameObject.Find("SamplesPanel"));
        Assert.Equal(dir + "/", Way());
        Assert.Equal(new[] { "beep.mp3", "tone.wav" }, Labels().OrderBy(s => s));

        TapRow("tone.wav");
        Assert.Null(GameObject.Find("LAFS_Panel"));
        Assert.True(Game.Find("SamplesPanel").activeSelf);
        Assert.Equal((2, 16000, 8000), (play.clip.channels, play.clip.frequency, play.clip.samples));
        Game.Find("PlaySound").SendMessage("OnPress", true);
        Assert.True(play.isPlaying);

        Game.Tap("LoadSound");
        TapRow("beep.mp3");
        Assert.Equal((1, 22050), (play.clip.channels, play.clip.frequency));
        Assert.InRange(play.clip.length, 0.15f, 0.3f);
    }

    [Fact]
    public void SamplePadOpensTheBrowserWhenEmptyThenTogglesAndReopensOnHold()
    {
        string dir = Open();
        Game.Wav(Path.Combine(dir, "pad.wav"), new float[4 * 44100]);
        AudioSource pad = Game.Get<AudioSource>("Sample1");
        Game.Find("Sample1").SendMessage("OnPress", true);
        Assert.True(Game.Find("LAFS_Panel").activeSelf);
        TapRow("pad.wav");
        Assert.Equal(4 * 44100, pad.clip.samples);
        // The file loads only into the pad that opened the browser.
        Assert.Null(Game.Get<AudioSource>("PlaySound").clip);

        Game.Tap("Sample1");
        Assert.True(pad.isPlaying);
        Game.Tap("Sample1");
        Assert.False(pad.isPlaying);
        Game.Tap("Sample1");
        Game.Find("Sample1").SendMessage("OnPress", true);
        Game.Find("Sample1").SendMessage("OnDragOut");
        // A press dragged out before release leaves the pad playing.
        Game.Find("Sample1").SendMessage("OnPress", false);
        Assert.True(pad.isPlaying);

        Game.Find("Sample1").SendMessage("OnPress", true);
        // Wait rounds to frames, 114 here and 12 more below, so the hold that opens the browser
        // lasts between 1.9 and 2.1 seconds.
        Game.Wait(1.9f);
        Assert.Null(GameObject.Find("LAFS_Panel"));
        Game.Wait(0.2f);
        Assert.True(Game.Find("LAFS_Panel").activeSelf);
        Assert.False(pad.isPlaying);
    }

    [Fact]
    public void BrowserListsFoldersAndLowerCaseAudioRefusesBigFilesAndNavigates()
    {
        string dir = Open("a.wav");
        Directory.CreateDirectory(Path.Combine(dir, "sub", "deep"));
        Game.Wav(Path.Combine(dir, "sub", "inner.wav"), new float[8]);
        // A header taken from a.wav padded with zeros to 44 + 2097109 = 2097153 bytes, one byte
        // over 2 MB (2097152), so the size check refuses it.
        File.WriteAllBytes(Path.Combine(dir, "big.wav"), File.ReadAllBytes(Path.Combine(dir, "a.wav")).Take(44).Concat(new byte[2097109]).ToArray());
        File.WriteAllBytes(Path.Combine(dir, "b.mp3"), new byte[8]);
        File.WriteAllBytes(Path.Combine(dir, "c.WAV"), new byte[8]);
        File.WriteAllBytes(Path.Combine(dir, "d.txt"), new byte[8]);
        AudioSource play = Game.Get<AudioSource>("PlaySound");
        Game.Tap("LoadSound");
        Assert.Equal("sub", Labels()[0]);
        // c.WAV and d.txt are left out: only folders and lower-case .wav and .mp3 names are
        // listed, and b.mp3 is listed although its bytes are not audio.
        Assert.Equal(new[] { "a.wav", "b.mp3", "big.wav", "sub" }, Labels().OrderBy(s => s));

        TapRow("big.wav");
        UILabel message = Game.Get<UILabel>("LAFS_label_message");
        Assert.InRange(message.alpha, 0.9f, 1f);
        Assert.Contains("2 MB", message.text);
        Game.Frames(30);
        Assert.InRange(message.alpha, 0.6f, 0.7f);
        Assert.Null(play.clip);

        TapRow("sub");
        Assert.Equal(Path.Combine(dir, "sub") + "/", Way());
        Assert.Equal(new[] { "deep", "inner.wav" }, Labels());
        Game.Tap("LAFS_BackFolderButton");
        Assert.Equal(dir + "/", Way());
        // The folder is deleted after it was listed, so tapping its row finds nothing; the browser
        // stays in dir and still shows four rows.
        Directory.Delete(Path.Combine(dir, "sub"), true);
        TapRow("sub");
        Assert.Equal(dir + "/", Way());
        Assert.Equal(4, Labels().Length);

        // One tap per '/'-separated part, four for a dir such as /tmp/mic-tests/lafs-x; this is
        // more than enough to climb to the first folder under root, past which the browser does
        // not go.
        for (int i = 0; i < dir.Split('/').Length; i++)
        {
            Game.Tap("LAFS_BackFolderButton");
        }
        Assert.Equal("/" + dir.Split('/')[1] + "/", Way());
        Game.Tap("LAFS_BackButton");
        Assert.Null(GameObject.Find("LAFS_Panel"));
        Assert.True(Game.Find("SamplesPanel").activeSelf);
    }

    [Fact]
    public void DraggingInsideTheListScrollsItWithoutLoadingAFile()
    {
        Open(Enumerable.Range(10, 12).Select(i => i + ".wav").ToArray());
        AudioSource play = Game.Get<AudioSource>("PlaySound");
        Game.Tap("LoadSound");
        Game.Frames(3);
        Transform first = Game.Find("LAFS_slider_Anchor").transform.GetChild(0);
        float y = first.position.y;
        for (int k = 0; k <= 5; k++)
        {
            // The pointer climbs 20 pixels every two frames from the first row's tap position, 100
            // pixels in all, before release; a move this large must count as a drag, not a tap.
            Input.SetPointer(true, new Vector2(640, 570 + 20 * k));
            Game.Frames(2);
        }
        Input.SetPointer(false, new Vector2(640, 670));
        Game.Frames(5);

        Assert.InRange(Game.Get<LAFS_SliderSystem>("LAFS_main_panel").V_slider_pos_sv.y, 0.7f, 0.75f);
        // The first row follows the drag one for one, 100 units up within 1.
        Assert.Equal(y + 100, first.position.y, 1f);
        Assert.True(Game.Find("LAFS_Panel").activeSelf);
        Assert.Null(play.clip);
    }
}
