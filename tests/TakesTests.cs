/*
 * Exercises what happens to takes once recorded: playback through the record audio source,
 * choosing and deleting lines in the list, saving to a named WAV, keyboard shortcuts, and commands
 * ignored while an ad banner is up. The Take helper records for a given number of seconds, then
 * waits five frames. Most checks read player prefs, sprite names and line positions.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using UnityEngine;
using Xunit;

public class TakesTests
{
    /// <summary>
    /// Path prefix of the take list, used to reach a line's child buttons.
    /// </summary>
    const string RecList = "UI Root/Main Camera/BottomPanel/TempListScrollWiev/RecList/";

    static AudioSource Source
    {
        get { return Game.Get<AudioSource>("RecordAudioSource"); }
    }

    /// <summary>
    /// Tap to record, wait, tap to stop, then five frames before the test goes on.
    /// </summary>
    static void Take(float seconds)
    {
        Game.Tap("Button_RECORD");
        Game.Wait(seconds);
        Game.Tap("Button_RECORD");
        Game.Frames(5);
    }

    [Fact]
    public void PlayButtonPlaysAndStopsTheTake()
    {
        Game.Start(Game.Voice());
        Take(1);
        Game.Tap("Button_PLAY");
        Assert.True(Source.isPlaying);
        Assert.Equal(1, PlayerPrefs.GetInt("fplay"));
        Game.Tap("Button_PLAY");
        Assert.False(Source.isPlaying);
        Assert.Equal(0, PlayerPrefs.GetInt("fplay"));

        // A one-second take ends on its own within 1.2 s, resetting fplay and the sprite, and can
        // then be played again.
        Game.Tap("Button_PLAY");
        Game.Wait(1.2f);
        Assert.False(Source.isPlaying);
        Assert.Equal(0, PlayerPrefs.GetInt("fplay"));
        Assert.Equal("Button_PLAY_off", Game.Get<UISprite>("Button_PLAY").spriteName);
        Game.Tap("Button_PLAY");
        Assert.True(Source.isPlaying);
    }

    [Fact]
    public void ChoosingALineMakesItGlowAndLoadsItsTake()
    {
        Game.Start(Game.Voice());
        Take(1);
        float first = Source.clip.length;
        Thread.Sleep(1100);
        Take(2);
        // The two-second take loads a clip of a different length into the source.
        Assert.NotEqual(first, Source.clip.length);
        // Pressing Line1 swaps the glow at once, but its clip reaches the source only after a few
        // frames.
        Game.Find("Line1").SendMessage("OnPress", true);
        Assert.Equal("LineGlow", Game.Get<UISprite>("Line1").spriteName);
        Assert.Equal("Line", Game.Get<UISprite>("Line2").spriteName);
        Game.Frames(3);
        Assert.Equal(first, Source.clip.length);
    }

    [Fact]
    public void DeletingALineDeletesItsFileAndClosesTheGap()
    {
        Game.Start(Game.Voice());
        Take(0.5f);
        Thread.Sleep(1100);
        Take(0.5f);
        Thread.Sleep(1100);
        Take(0.5f);
        string wav = Game.Get<LineSoundBank>("Line2").RecordPath;
        Assert.True(File.Exists(wav));
        Game.Tap(RecList + "Line2/Delete");
        Assert.False(File.Exists(wav));
        Assert.Null(GameObject.Find("Line2"));
        Assert.Equal(2, PlayerPrefs.GetInt("RemoveLine"));
        // Line3 first stays at -120, then slides up one 60-unit slot within 0.12 s, while Line1
        // stays at 0.
        Assert.Equal(-120f, Game.Find("Line3").transform.localPosition.y);
        Game.Wait(0.12f);
        Assert.Equal(-60f, Game.Find("Line3").transform.localPosition.y);
        Assert.Equal(0f, Game.Find("Line1").transform.localPosition.y);
    }

    [Fact]
    public void SaveWritesAListedWavAndFlashesTheSavePanel()
    {
        Game.Start(Game.Voice());
        Take(1);
        // Takes stay in temp until saved, so the data folder holds no WAV yet.
        Assert.Empty(Directory.GetFiles(Game.Data, "*.wav"));
        Assert.Equal(0f, Game.Get<UIWidget>("SavePanel").alpha);

        Game.Tap("Button_SAVE");
        string name = Path.GetFileName(Directory.GetFiles(Game.Data, "*.wav").Single());
        // Saved names are Record_ followed by two groups of three two-digit fields and the .wav
        // extension.
        Assert.Matches(@"^Record_\d\d-\d\d-\d\d_\d\d-\d\d-\d\d\.wav$", name);
        Assert.InRange(Game.Get<UIWidget>("SavePanel").alpha, 0.95f, 1f);
        Game.Frames(1);
        // After one frame the saved list shows exactly one label, holding that name.
        Assert.Equal(new[] { name }, Game.Find("SavedList").transform.Cast<Transform>().Select(t => t.GetComponent<UILabel>().text));
        Game.Wait(2);
        Assert.Equal(0f, Game.Get<UIWidget>("SavePanel").alpha);
    }

    [Fact]
    public void KeysRecordPlaySaveChangeMicrophoneAndChooseALine()
    {
        Game.Start(Game.Voice());
        // Keys r, 7, p, 6, 9 and 8 record, pick the next line, play, save, and step the microphone
        // up and down.
        Game.Key("r");
        Game.Wait(1);
        Game.Key("r");
        Game.Find("Line1");
        Game.Key("7");
        Assert.Equal(-1, PlayerPrefs.GetInt("comcurrentLine"));
        Game.Key("p");
        Assert.Equal(1, PlayerPrefs.GetInt("fplay"));
        Game.Key("6");
        Assert.Single(Directory.GetFiles(Game.Data, "*.wav"));
        Game.Key("9");
        Assert.Equal(2, GlobalVariables.ChoosedMicrophone);
        Game.Key("8");
        Assert.Equal(1, GlobalVariables.ChoosedMicrophone);

        Thread.Sleep(1100);
        Take(0.5f);
        Game.Find("Line1").SendMessage("OnPress", true);
        // With Line1 chosen, key 7 moves the glow on to Line2.
        Game.Key("7");
        Assert.Equal("LineGlow", Game.Get<UISprite>("Line2").spriteName);
        Assert.Equal("Line", Game.Get<UISprite>("Line1").spriteName);
    }

    [Fact]
    public void CommandsAreDroppedUnderTheBannerAndOnADisabledButton()
    {
        Game.Start(Game.Voice());
        AlraTec.Ad.Banner.Raise();
        // Both shortcuts are pressed while the banner is up, and after five frames neither has any
        // effect.
        Input.PressKey("r");
        Input.PressKey("9");
        Game.Frames(5);
        Assert.Equal(0, PlayerPrefs.GetInt("frec"));
        Assert.Equal(1, GlobalVariables.ChoosedMicrophone);
        Assert.Equal(0, PlayerPrefs.GetInt("comrec"));
        Assert.Equal(0, PlayerPrefs.GetInt("comright"));

        Game.Tap("PausePanel");
        Assert.False(GlobalVariables.FullScreenBannerShow);
        // Once the banner is closed, play is still ignored because no take exists yet.
        Game.Key("p");
        Assert.Equal(0, PlayerPrefs.GetInt("fplay"));
        Assert.Equal(0, PlayerPrefs.GetInt("complay"));
    }
}
