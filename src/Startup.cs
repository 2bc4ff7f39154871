/*
 * Builds, when Unity loads, the object tree the other scripts depend on. Under UI Root and its
 * camera sit the recorder's top and bottom panels, the slide-in EQ, FX and saved-clips panels, the
 * saving and ad-pause overlays, decoration, tips and the file browser. Helpers create named
 * children at local positions and attach sprites, labels, buttons and tweens. Lookups elsewhere go
 * by name, tag or component, so those must match what is set here; several objects start inactive,
 * scaled to zero or with tweens disabled until something plays them.
 */
using UnityEngine;

/// <summary>
/// The start: builds in code the objects the scripts look up, with their names, tags, parents and
/// inspector values, as loading the scene would. Art is blank placeholders with a name.
/// </summary>
public static class Startup
{
    /// <summary>
    /// The attribute makes Unity call this once at load, with no caller.
    /// </summary>
    [RuntimeInitializeOnLoadMethod]
    static void BuildScene()
    {
        GameObject root = Make("UI Root", null, 0, 0);
        root.AddComponent<UIRoot>();
        root.AddComponent<BackButton>();
        root.AddComponent<Parser>();
        // The camera needs both its name and the MainCamera tag: Camera.main serves SaveButton and
        // GlowLineElementWhenIChoosing their SavWav, and LAFS_SliderSystem finds "Main Camera" by
        // name for the mouse.
        GameObject camera = Make("Main Camera", root, 0, 0);
        camera.tag = "MainCamera";
        camera.AddComponent<Camera>();
        SavWav saver = camera.AddComponent<SavWav>();
        camera.AddComponent<LAFS_slider_mouse>();

        GlobalVariables global = Make("GlobalVar", null, 0, 0).AddComponent<GlobalVariables>();
        global.MicrophoneSounds = new AudioClip[4];
        // One clip per microphone: 22050 samples at 22050 Hz is one second each, in two channels.
        for (int i = 0; i < 4; i++)
        {
            global.MicrophoneSounds[i] = AudioClip.Create("Noise" + (i + 1), 22050, 2, 22050, false);
        }
        // PlayButton, SaveButton and GlowLineElementWhenIChoosing all find this source by name.
        Make("RecordAudioSource", null, 0, 0).AddComponent<AudioSource>();

        // Top sits at y 180 and bottom at -180, both at scale zero until their tween plays.
        GameObject top = ScalePanel("TopPanel", camera, 180);
        GameObject bottom = ScalePanel("BottomPanel", camera, -180);

        GameObject play = Button("Button_PLAY", top, -150, -100, true);
        // Play's collider starts disabled, so the host's Target refuses it as ignoring input.
        play.GetComponent<BoxCollider>().enabled = false;
        play.AddComponent<PlayButton>();
        // OverdubBtn finds the recorder by this exact name.
        GameObject record = Button("Button_RECORD", top, 0, -100, true);
        record.AddComponent<AudioSource>();
        MicrophoneRecord recorder = record.AddComponent<MicrophoneRecord>();
        recorder.PlayBtn = play.GetComponent<ButtonPressScript>();
        recorder.TopPanel = top;
        recorder.BottomPanel = bottom;
        ChangeSpriteWhenButtonPressing led = SpriteObject("RecLed", top, 0, -40).AddComponent<ChangeSpriteWhenButtonPressing>();
        led.ButtonReaction = record;
        led.ActiveSprite = Art("RecLed_on");
        led.DiactiveSprite = Art("RecLed_off");
        // Save is the one button built with longPress false; its collider also starts off.
        GameObject save = Button("Button_SAVE", top, 150, -100, false);
        save.GetComponent<BoxCollider>().enabled = false;
        save.AddComponent<SaveButton>();
        GameObject overdub = SpriteObject("Button_OVERDUB", top, 300, -100);
        overdub.tag = "OverdubBtn";
        overdub.AddComponent<BoxCollider>().enabled = false;
        overdub.AddComponent<OverdubBtn>();
        Colors(overdub);

        GameObject scrollView = Make("ScrollView", top, 0, 60);
        scrollView.AddComponent<UICenterOnChild>();
        scrollView.AddComponent<SpringPanel>();
        // Microphones sit 300 apart: x 0, 300, 600 and 900 for i from 1 to 4.
        for (int i = 1; i <= 4; i++)
        {
            SpriteObject("Microphone" + i, scrollView, 300 * (i - 1), 0);
        }
        Make("Scroller", top, 0, 0).AddComponent<scroller>();
        GameObject left = SpriteObject("ButtonLeft", top, -300, 60);
        left.AddComponent<ChangeMicrophoneButtons>().btn = ButtonType.GoLeft;
        left.AddComponent<BoxCollider>();
        Colors(left);
        GameObject right = SpriteObject("ButtonRight", top, 300, 60);
        right.AddComponent<ChangeMicrophoneButtons>().btn = ButtonType.GoRight;
        right.AddComponent<BoxCollider>();
        Colors(right);

        GameObject watch = Make("Watch", null, 0, 0);
        forwatch commands = watch.AddComponent<forwatch>();
        // The three comobjects follow the order of the pref arrays: record, play, save; PlayButton
        // writes the "fplay" key.
        commands.prefs = new[] { "frec", "fplay", "fmicNumber" };
        commands.comprefs = new[] { "comrec", "complay", "comsave" };
        commands.comobjects = new[] { record, play, save };
        watch.AddComponent<WatchController>();

        GameObject recordingLine = Make("RecordingLine", bottom, 0, 120);
        recordingLine.tag = "RecordingLine";
        // Hidden at alpha 0, with both label tweens disabled until something enables them.
        recordingLine.AddComponent<UIWidget>().alpha = 0;
        Label("LengthTxt", recordingLine, 200, 0).AddComponent<TweenAlpha>().enabled = false;
        Label("RecordLabelOnListPanel", recordingLine, -200, 0).AddComponent<TweenAlpha>().enabled = false;
        GameObject list = Make("TempListScrollWiev", bottom, 0, 60);
        list.tag = "TempListScrollWiev";
        list.AddComponent<UIPanel>().height = 240;
        GameObject recList = Make("RecList", list, 0, 0);
        // RecrodLineCreator reads GridReposition from its own object, so both sit on RecList and
        // new lines become its children.
        recList.AddComponent<RecrodLineCreator>();
        recList.AddComponent<GridReposition>();

        // SavedButton.Start looks up the EQ_button and FX_button tags set here.
        Button("EQButton", bottom, -300, -120, true).AddComponent<EQButton>().gameObject.tag = "EQ_button";
        Button("FXButton", bottom, 0, -120, true).AddComponent<FXButton>().gameObject.tag = "FX_button";
        Button("SavedButton", bottom, 300, -120, true).AddComponent<SavedButton>().gameObject.tag = "Saved_button";
        Make("PanelsDriver", null, 0, 0).AddComponent<PanelsDriver>();
        GameObject knob = Make("Knob", SlidePanel("EqualizerPanel", camera), 0, 0);
        GameObject foreground = SpriteObject("Foreground", knob, 0, 0);
        foreground.GetComponent<UISprite>().width = 200;
        // The knob inside EqualizerPanel has a 200-wide foreground sprite.
        knob.AddComponent<UIKnob>().foreground = foreground.transform;
        SlidePanel("FXPanel", camera);
        GameObject savedList = Make("SavedList", SlidePanel("SavedClipsPanel", camera), 0, 0);
        // SavedDriver's Start lists the WAV files under this tagged object.
        savedList.tag = "SavedList";
        savedList.AddComponent<SavedDriver>();

        GameObject saving = Make("SavingPanel", camera, 0, 0);
        // The saving panel starts inactive, so GlowLineElementWhenIChoosing's wait on it ends at
        // once while it stays inactive.
        saving.SetActive(false);
        saver.SavingPanel = saving;
        saver.ProgressBar = Make("ProgressBar", saving, 0, -40).AddComponent<UISlider>();
        saver.SavingLabel = Label("SavingLabel", saving, 0, 40).GetComponent<UILabel>();
        GameObject savePanel = Make("SavePanel", camera, 0, 0);
        savePanel.AddComponent<UIWidget>().alpha = 0;
        // Fades from alpha 1 to 0 over 2 seconds once enabled.
        TweenAlpha saved = savePanel.AddComponent<TweenAlpha>();
        saved.from = 1;
        saved.to = 0;
        saved.duration = 2;
        saved.enabled = false;

        GameObject pause = SpriteObject("PausePanel", camera, 0, 0);
        pause.AddComponent<BoxCollider>();
        BannerController banner = Make("Banner", camera, 0, -330).AddComponent<BannerController>();
        banner.PausePanel = pause;
        // A click on the pause panel calls banner.Resume; the panel is deactivated only after this
        // wiring is done.
        EventDelegate.Add(pause.AddComponent<MyButton>().onClick, banner.Resume);
        pause.SetActive(false);

        GameObject follow = SpriteObject("FollowUs", camera, 560, 300);
        follow.AddComponent<BoxCollider>();
        follow.AddComponent<UIButton>();
        follow.AddComponent<UIFollowUs>();
        GameObject moreApps = Make("MoreApps", camera, 560, 220);
        // MoreApps gets a FollowLinks target and a collider for clicks.
        moreApps.AddComponent<FollowLinks>().Link = "http://www.samplestudio.example";
        moreApps.AddComponent<BoxCollider>();

        GameObject panelBG = Make("PanelBG", camera, 1280, 0);
        // PanelBG waits off to the right at x 1280 with its TweenPosition disabled; AddSound
        // receives that tween.
        panelBG.AddComponent<TweenPosition>().enabled = false;
        Make("Back", panelBG, -560, 300).AddComponent<BackForPanels>().gameObject.AddComponent<BoxCollider>();
        GameObject addSound = Make("AddSound", camera, -560, 300);
        addSound.AddComponent<TestSoundAdd>().Obj = panelBG.GetComponent<TweenPosition>();
        addSound.AddComponent<BoxCollider>();

        GameObject decor = Make("Decor", camera, 0, 0);
        AutoOn autoOn = decor.AddComponent<AutoOn>();
        autoOn.GO1 = Make("Reel1", decor, -200, 250);
        autoOn.GO2 = Make("Reel2", decor, 200, 250);
        autoOn.GO3 = SpriteObject("Logo", decor, 0, 300);
        // Reels and logo start inactive; AutoOn holds them, and the reels rotate at speed 2.
        autoOn.GO1.SetActive(false);
        autoOn.GO2.SetActive(false);
        autoOn.GO3.SetActive(false);
        autoOn.GO1.AddComponent<CircleRotation>().RotationSpeed = 2;
        autoOn.GO2.AddComponent<CircleRotation>().RotationSpeed = 2;
        GameObject tips = ScalePanel("Tips", camera, 0);
        tips.AddComponent<UISprite>().spriteName = "Tips";
        tips.AddComponent<BoxCollider>();
        tips.AddComponent<CloseTheTips>();
        GameObject dontShow = Make("DontShow", tips, 0, -150);
        dontShow.AddComponent<BoxCollider>();
        dontShow.AddComponent<DontShowNextTimeScr>();
        Button("Led", dontShow, -100, 0, true);
        // Tips start inactive; StartScr gets the decor, the tips and both recorder panels.
        tips.SetActive(false);
        StartScr start = Make("StartScr", null, 0, 0).AddComponent<StartScr>();
        start.Obj1 = decor;
        start.Obj2 = tips;
        start.Obj3 = top;
        start.Obj4 = bottom;

        GameObject samples = Make("SamplesPanel", camera, -450, -20);
        GameObject lafs = Make("LAFS", camera, 0, 0);
        for (int i = 1; i <= 2; i++)
        {
            // Samples stack downward at y 120 − 100·i: 20 for the first, −80 for the second.
            GameObject sample = SpriteObject("Sample" + i, samples, 0, 120 - 100 * i);
            sample.AddComponent<BoxCollider>();
            sample.AddComponent<AudioSource>();
            sample.AddComponent<LAFS_ButtonSample>().Obj_LAFS = lafs;
        }
        GameObject playSound = SpriteObject("PlaySound", samples, 0, -180);
        playSound.AddComponent<AudioSource>();
        playSound.AddComponent<BoxCollider>();
        playSound.AddComponent<LAFS_PlaySound>();
        LAFS_InitLoad load = Make("LoadSound", samples, 0, -260).AddComponent<LAFS_InitLoad>();
        load.Obj_LAFS_main = lafs;
        load.Obj_playButton = playSound;

        lafs.AddComponent<LAFS_MainScr>().Obj_hide = samples;
        GameObject lafsPanel = SpriteObject("LAFS_Panel", lafs, 0, 0);
        GameObject upper = Make("LAFS_UpperPanel", lafsPanel, 0, 310);
        Label("LAFS_label_way", upper, 0, 0);
        Label("LAFS_label_message", upper, 0, -30).AddComponent<LAFS_MessageError>().GetComponent<UILabel>().text = "The file is over 2 MB";
        Make("LAFS_BackButton", upper, -580, 0).AddComponent<LAFS_BackButton>().gameObject.AddComponent<BoxCollider>();
        Make("LAFS_BackFolderButton", upper, -480, 0).AddComponent<LAFS_BackFolderButton>().gameObject.AddComponent<BoxCollider>();
        GameObject mainPanel = Make("LAFS_main_panel", lafsPanel, 0, -50);
        // A 1200 × 600 panel: the slider system sizes rows and the scroll track from it, e.g. a
        // 60-high handle leaves a 540 vertical track.
        UIPanel area = mainPanel.AddComponent<UIPanel>();
        area.width = 1200;
        area.height = 600;
        mainPanel.AddComponent<LAFS_SliderSystem>();
        // The anchor's exact name is required: LAFS_SliderSystem finds it with FindChild to add,
        // lay out and move rows.
        Make("LAFS_slider_Anchor", mainPanel, 0, 0);
        GameObject handle = SpriteObject("LAFS_Slider_Trigger", mainPanel, 0, 0);
        handle.GetComponent<UISprite>().width = 30;
        handle.GetComponent<UISprite>().height = 60;
        // LAFS_SliderSystem.Start finds this as the child holding LAFS_Slider_Trigger, which
        // becomes the scrollbar handle.
        handle.AddComponent<LAFS_Slider_Trigger>();
        lafsPanel.SetActive(false);
    }

    static GameObject Make(string name, GameObject parent, float x, float y)
    {
        // Local position is set after parenting, so x and y are relative to the parent; a null
        // parent leaves the object at the root.
        GameObject go = new GameObject(name);
        if (parent != null)
        {
            go.transform.parent = parent.transform;
        }
        go.transform.localPosition = new Vector3(x, y, 0);
        return go;
    }

    static Sprite Art(string name)
    {
        return new Sprite { name = name };
    }

    static GameObject SpriteObject(string name, GameObject parent, float x, float y)
    {
        GameObject go = Make(name, parent, x, y);
        // The sprite name repeats the object name, e.g. "Logo".
        go.AddComponent<UISprite>().spriteName = name;
        return go;
    }

    static GameObject Label(string name, GameObject parent, float x, float y)
    {
        GameObject go = Make(name, parent, x, y);
        go.AddComponent<UILabel>();
        return go;
    }

    static GameObject Button(string name, GameObject parent, float x, float y, bool longPress)
    {
        GameObject go = Make(name, parent, x, y);
        go.AddComponent<UISprite>();
        go.AddComponent<BoxCollider>();
        ButtonPressScript press = go.AddComponent<ButtonPressScript>();
        press.LongPress = longPress;
        // Sprites are named from the button: Button_PLAY gets Button_PLAY_on and Button_PLAY_off.
        press.ActiveSprite = Art(name + "_on");
        press.DiactiveSprite = Art(name + "_off");
        // StateOfTheElement carries EVENT_ACTIVE, which PlayButton and SaveButton poll and clear.
        go.AddComponent<StateOfTheElement>();
        return go;
    }

    static void Colors(GameObject go)
    {
        ColorButtonOnPress colors = go.AddComponent<ColorButtonOnPress>();
        colors.Default = Color.white;
        colors.Pressed = new Color(0.6f, 0.6f, 0.6f);
    }

    /// <summary>
    /// A panel that slides in from below the screen.
    /// </summary>
    static GameObject SlidePanel(string name, GameObject parent)
    {
        GameObject go = Make(name, parent, 0, -720);
        TweenPosition slide = go.AddComponent<TweenPosition>();
        // from is read after placement, so it is (0, −720, 0); to is (0, −60, 0), reached in 0.3
        // s.
        slide.from = go.transform.localPosition;
        slide.to = new Vector3(0, -60, 0);
        slide.duration = 0.3f;
        // Disabled so it does not run on its own; SavedButton plays these forward and in reverse.
        slide.enabled = false;
        return go;
    }

    /// <summary>
    /// A panel that the start screen scales in.
    /// </summary>
    static GameObject ScalePanel(string name, GameObject parent, float y)
    {
        GameObject go = Make(name, parent, 0, y);
        // Scale (0, 0, 1) keeps z at 1 while x and y grow, and from copies it.
        go.transform.localScale = new Vector3(0, 0, 1);
        TweenScale scale = go.AddComponent<TweenScale>();
        scale.from = go.transform.localScale;
        scale.to = new Vector3(1, 1, 1);
        scale.duration = 0.5f;
        scale.enabled = false;
        go.AddComponent<ScalePanelScr>();
        return go;
    }
}
