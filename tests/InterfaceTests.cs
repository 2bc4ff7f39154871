/*
 * Checks the main screen's interface one scenario at a time, each on a fresh start. The scenarios
 * are the panel buttons, the follow-us popup, the tips switch kept across a restart and the
 * language chosen from config files and the culture. The rest cover the knob, the opening
 * animation, the sound panel slide, button looks and toggles, the template that builds sliders and
 * buttons, and the colour, activity and position helpers. Every test drives the program through
 * Game's taps, frames and captured console output, so waits count 60-per-second frames.
 */
using System;
using System.Globalization;
using System.IO;
using UnityEngine;
using Xunit;

public class InterfaceTests
{
    /// <summary>
    /// Sets the culture that Application.systemLanguage reads, so en-US reads as English and de-DE
    /// as German, and restores it in finally so later tests keep the old culture even when Start
    /// throws.
    /// </summary>
    static string Language(string culture, out string log)
    {
        CultureInfo old = CultureInfo.CurrentCulture;
        CultureInfo.CurrentCulture = new CultureInfo(culture);
        try
        {
            // XX marks an unset language: if it comes back, Start chose none.
            Localization.language = "XX";
            log = Game.Output(() => Game.Start());
            return Localization.language;
        }
        finally
        {
            CultureInfo.CurrentCulture = old;
        }
    }

    static Vector3 At(string name)
    {
        return Game.Find(name).transform.localPosition;
    }

    [Fact]
    public void PanelButtonsShowOnePanelAtATime()
    {
        Game.Start();
        // A shown panel rests at y -60 and a hidden one at y -720, a full 720-pixel screen height
        // lower.
        Vector3 on = new Vector3(0, -60, 0), off = new Vector3(0, -720, 0);
        Game.Tap("EQButton");
        Game.Wait(0.5f);
        Assert.Equal(on, At("EqualizerPanel"));
        Game.Tap("FXButton");
        Game.Wait(0.5f);
        Assert.Equal(on, At("FXPanel"));
        Assert.Equal(off, At("EqualizerPanel"));
        Assert.Equal("EQButton_off", Game.Get<UISprite>("EQButton").spriteName);
        Game.Tap("SavedButton");
        Game.Wait(0.5f);
        Assert.Equal(on, At("SavedClipsPanel"));
        Assert.Equal(off, At("FXPanel"));
        // Tapping the shown panel's own button again closes it and leaves no panel selected.
        Game.Tap("SavedButton");
        Game.Wait(0.5f);
        Assert.Equal(off, At("SavedClipsPanel"));
        Assert.Equal(PanelTypes.NotSelected, PanelsDriver.ShowedPanel);
    }

    [Fact]
    public void FollowUsOpensALinkAndClosesOnTheBackKey()
    {
        Game.Start();
        UIFollowUs popup = Game.Get<UIFollowUs>("FollowUs");
        Game.Tap("FollowUs");
        Game.Wait(0.4f);
        Assert.True(popup.showing);
        Assert.Equal(1f, Game.Get<UIWidget>("UI Root/Main Camera/FollowUs/UIWidget").alpha);
        // OpenURL prints the link instead of opening it, so the link is checked in the captured
        // output.
        string printed = Game.Output(() => Game.Tap("UI Root/Main Camera/FollowUs/UIWidget/UIButton"));
        Assert.False(popup.showing);
        Assert.Contains("OpenURL http://www.samplestudio.example", printed);
        Game.Tap("FollowUs");
        // A pressed key lasts only until Input.EndFrame clears it, so escape is seen in the one
        // frame that follows.
        Input.PressKey("escape");
        Game.Frames(1);
        Assert.False(popup.showing);
        printed = Game.Output(() => Game.Find("MoreApps").SendMessage("OnPress", true));
        Assert.Contains("OpenURL http://www.samplestudio.example", printed);
    }

    [Fact]
    public void DontShowHidesTheTipsAfterARestart()
    {
        Game.Start();
        Game.Wait(0.5f);
        // Two taps switch it on and off again, leaving 0 saved; the third leaves it on and saves
        // 1.
        Game.Tap("DontShow");
        Game.Tap("DontShow");
        Assert.Equal(0, PlayerPrefs.GetInt("NotShow"));
        Game.Tap("DontShow");
        Assert.Equal(1, PlayerPrefs.GetInt("NotShow"));
        Assert.Equal("Led_on", Game.Get<UISprite>("Led").spriteName);
        Assert.Equal(1f, Game.Get<UISprite>("Tips").alpha);
        // Restarting on the same data folder keeps the saved switch, so this start hides the tips.
        Game.Start(keepData: true);
        Game.Wait(0.5f);
        Assert.Equal(0f, Game.Get<UISprite>("Tips").alpha);
    }

    [Fact]
    public void ConfigRulesPickRejectOrMissTheLanguage()
    {
        string dir = Path.Combine(AppContext.BaseDirectory, "StreamingAssets");
        string build = Path.Combine(dir, "BuildParams.json"), project = Path.Combine(dir, "ProjectInfo.json");
        string buildText = File.ReadAllText(build), projectText = File.ReadAllText(project);
        string log;
        // Every test shares the two config files, so their text is saved first and written back in
        // finally even when an assertion fails.
        try
        {
            File.WriteAllText(build, "{\"language\": [\"RU\"]}");
            // A language in BuildParams wins over the English culture.
            Assert.Equal("RU", Language("en-US", out log));
            File.WriteAllText(build, "{\"language\": [\"DE\"]}");
            File.WriteAllText(project, "{\"availableLanguages\": [\"EN\"]}");
            // DE is requested but ProjectInfo lists only EN, so the language stays at the XX
            // marker and a refusal is logged.
            Assert.Equal("XX", Language("de-DE", out log));
            Assert.Contains("Language DE is not avaliable", log);
            File.Delete(build);
            // With no BuildParams the parser reports missing config files.
            Language("en-US", out log);
            Assert.Contains("Parser could not found config files", log);
        }
        finally
        {
            File.WriteAllText(build, buildText);
            File.WriteAllText(project, projectText);
        }
    }

    [Fact]
    public void KnobTurnsWithADragClampsAndResets()
    {
        Game.Start();
        GameObject knob = Game.Find("Knob");
        UIKnob turn = knob.GetComponent<UIKnob>();
        int changes = 0;
        turn.OnValueChange.Add(new EventDelegate(() => changes++));
        // Drags add up: 100 pixels up turns the value by 0.5, so 200 pixels cover the full range;
        // the needle angle is 135 - 270 * value, 0 at the middle.
        knob.SendMessage("OnDrag", new Vector2(0, 100));
        Assert.Equal(0.5f, turn.value, 4);
        Assert.Equal(0f, turn.foreground.eulerAngles.z, 2);
        // Another 200 pixels would reach 1.5, which clamps to 1 and -135 degrees.
        knob.SendMessage("OnDrag", new Vector2(0, 200));
        Assert.Equal(1f, turn.value);
        Assert.Equal(-135f, turn.foreground.eulerAngles.z, 2);
        knob.SendMessage("OnDoubleClick");
        Assert.Equal(0f, turn.value);
        Assert.Equal(135f, turn.foreground.eulerAngles.z, 2);
        // Each of the two drags and the reset fires OnValueChange once.
        Assert.Equal(3, changes);
    }

    [Fact]
    public void StartScalesInThePanelsAndTurnsOnTheDecor()
    {
        Game.Start();
        // Panels start scaled to nothing in x and y and reach full size within a second, and by
        // then the reels, logo and tips are active.
        Assert.Equal(new Vector3(0, 0, 1), Game.Find("TopPanel").transform.localScale);
        Assert.Null(GameObject.Find("Reel1"));
        Game.Wait(1);
        Assert.Equal(new Vector3(1, 1, 1), Game.Find("TopPanel").transform.localScale);
        Assert.Equal(new Vector3(1, 1, 1), Game.Find("BottomPanel").transform.localScale);
        foreach (string name in new[] { "Reel1", "Reel2", "Logo", "Tips" })
        {
            Game.Find(name);
        }
    }

    [Fact]
    public void AddSoundSlidesThePanelInAndBackOut()
    {
        Game.Start();
        Game.Tap("AddSound");
        Game.Wait(1);
        Assert.Equal(0f, At("PanelBG").x);
        Game.Tap("Back");
        Game.Wait(1);
        // Back slides the panel out by one screen width, 1280, to the right.
        Assert.Equal(1280f, At("PanelBG").x);
    }

    [Fact]
    public void ButtonLooksFollowPressesAndTheRecordToggle()
    {
        Game.Start();
        GameObject overdub = Game.Find("Button_OVERDUB");
        // The collider is switched on here so the overdub button takes presses whatever state
        // start left it in.
        overdub.GetComponent<BoxCollider>().enabled = true;
        foreach (GameObject button in new[] { overdub, Game.Find("ButtonLeft"), Game.Find("ButtonRight") })
        {
            button.SendMessage("OnPress", true);
            Game.Frames(1);
            Assert.Equal(new Color(0.6f, 0.6f, 0.6f), button.GetComponent<UISprite>().color);
            // A press greys the button after a frame; release restores white at once, without a
            // frame.
            button.SendMessage("OnPress", false);
            Assert.Equal(Color.white, button.GetComponent<UISprite>().color);
        }
        Game.Tap("Button_RECORD");
        Assert.Equal("RecLed_on", Game.Get<UISprite>("RecLed").spriteName);
        Game.Tap("Button_RECORD");
        Assert.Equal("RecLed_off", Game.Get<UISprite>("RecLed").spriteName);
    }

    [Fact]
    public void MomentaryButtonsHoldOnlyWhilePressedAndTogglesFlip()
    {
        Game.Start();
        // SAVE is active only while held, while EQ flips on each press-and-release pair.
        GameObject save = Game.Find("Button_SAVE"), eq = Game.Find("EQButton");
        save.SendMessage("OnPress", true);
        Assert.True(save.GetComponent<ButtonPressScript>().buttonPressed);
        Assert.True(save.GetComponent<StateOfTheElement>().ElementIsActive);
        Assert.True(save.GetComponent<StateOfTheElement>().EVENT_ACTIVE);
        save.SendMessage("OnPress", false);
        Assert.False(save.GetComponent<ButtonPressScript>().buttonPressed);
        Assert.False(save.GetComponent<StateOfTheElement>().ElementIsActive);
        foreach (bool expected in new[] { true, false })
        {
            eq.SendMessage("OnPress", true);
            eq.SendMessage("OnPress", false);
            Assert.Equal(expected, eq.GetComponent<ButtonPressScript>().buttonPressed);
            Assert.Equal(expected, eq.GetComponent<StateOfTheElement>().ElementIsActive);
        }
    }

    [Fact]
    public void TemplateBuildsASliderAndAButtonAndNamesAMissingSprite()
    {
        Game.Start();
        GameObject parent = new GameObject("Parent");
        parent.AddComponent<UIWidget>();
        UserInterfaceTemplate ui = new GameObject("Template").AddComponent<UserInterfaceTemplate>();
        ui._Atlas = ui.gameObject.AddComponent<UIAtlas>();
        ui._Atlas.spriteList.Add(new UISpriteData { name = "back", width = 200, height = 40 });
        ui._Atlas.spriteList.Add(new UISpriteData { name = "thumb", width = 30, height = 50 });
        ui._Atlas.spriteList.Add(new UISpriteData { name = "fore", width = 10, height = 10 });
        // A 300-wide slider built from three atlas sprites and starting at 0.25; the checks below
        // show the background keeps that width, the thumb takes the background's height and the
        // foreground fills the whole background.
        GameObject slider = ui.CreateSlider(parent, "Volume", "back", "thumb", "fore", true, false, 300, UIProgressBar.FillDirection.LeftToRight, 0.25f);
        UISprite back = slider.GetComponent<UISprite>();
        UISprite thumb = slider.transform.FindChild("Thumb").GetComponent<UISprite>();
        UISprite fore = slider.transform.FindChild("Foreground").GetComponent<UISprite>();
        Assert.Equal(300, back.width);
        Assert.Equal(UIWidget.AspectRatioSource.BasedOnWidth, back.keepAspectRatio);
        Assert.Equal(UIWidget.AspectRatioSource.BasedOnHeight, thumb.keepAspectRatio);
        Assert.Equal(back.height, thumb.height);
        Assert.Equal((300, back.height), (fore.width, fore.height));
        UISlider bar = slider.GetComponent<UISlider>();
        Assert.Equal(0.25f, bar.value);
        Assert.Same(fore, bar.foregroundWidget);
        Assert.Same(thumb.transform, bar.thumb);
        Assert.Equal(new Vector3(thumb.width, thumb.height, 0), thumb.GetComponent<BoxCollider>().size);
        // Setting the value prints the change under the slider's name.
        Assert.Contains("Volume's value was changed to 0.75", Game.Output(() => bar.value = 0.75f));
        string warnings = Game.Output(() => { ui.CreateSprite(parent, "Lost", "none"); ui.CreateSprite(parent, "Lost", "none", 5, 5); ui.CreateSprite(parent, "Lost", "none", true, false, 5); });
        // Each of the three CreateSprite overloads warns once about the missing sprite; splitting
        // on the warning gives one more piece than it occurs.
        Assert.Equal(3, warnings.Split("Sprite with name none isn't found").Length - 1);

        GameObject button = ui.CreateSprite(parent, "Go", "back");
        ui.AddButton(button);
        for (int click = 0; click < 2; click++)
        {
            // Two pieces mean the click text appears exactly once on each click, the second
            // included.
            Assert.Equal(2, Game.Output(() => button.SendMessage("OnClick")).Split("button click Go").Length);
        }
    }

    [Fact]
    public void ToolsSetColourActivityAndPosition()
    {
        Game.Start();
        Color c = Color.white;
        c.HexToColor("#FF8000");
        // 0x80 is 128, so green is 128/255.
        Assert.Equal(new Color(1, 128 / 255f, 0, 1), c);
        GameObject root = new GameObject("Root"), child = new GameObject("Child");
        child.transform.parent = root.transform;
        root.transform.localPosition = new Vector3(1, 2, 3);
        child.transform.localPosition = new Vector3(4, 5, 6);
        root.SetActiveWithChildren(false);
        // SetActiveWithChildren switches the child as well as the root.
        Assert.False(root.activeSelf || child.activeSelf);
        root.SetActiveWithChildren(true);
        Assert.True(root.activeSelf && child.activeSelf);
        // Position is the sum of local positions, (1,2,3) + (4,5,6) = (5,7,9); setting world x to
        // 10 stores a local x of 9.
        child.transform.SetPositionX(10);
        Assert.Equal(new Vector3(10, 7, 9), child.transform.position);
    }
}
