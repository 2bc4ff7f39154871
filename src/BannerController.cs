/*
 * Pauses microphone recording and the playback AudioSource when a banner ad is clicked or an
 * interstitial ad is shown, and brings up PausePanel. Resume later continues only what was paused.
 * Start attaches the two handlers to the AlraTec.Ad events. The state lives in GlobalVariables:
 * WasRecording and WasPlaying mark what to restore, and FullScreenBannerShow marks that an ad
 * pause is in effect.
 */
using UnityEngine;

public class BannerController : MonoBehaviour
{
    public GameObject PausePanel;
    private MicrophoneRecord Recorder;
    private AudioSource MainSource;

    // Use this for initialization
    void Start()
    {
        // Both objects are looked up by name only once, in Start. The handlers use these cached
        // references, so objects named RecordAudioSource and Button_RECORD must exist when this
        // component starts.
        MainSource = GameObject.Find("RecordAudioSource").GetComponent<AudioSource>();
        Recorder = GameObject.Find("Button_RECORD").GetComponent<MicrophoneRecord>();

        // OnDestroy unsubscribes them, so the events do not keep a destroyed controller.
        AlraTec.Ad.Banner.Click += OnBannerClick;
        AlraTec.Ad.Interstitial.Impression += OnFullBannerImpression;
        Debug.Log("Banner show "+GlobalVariables.FullScreenBannerShow);
    }

    void OnDestroy()
    {
        AlraTec.Ad.Banner.Click -= OnBannerClick;
        AlraTec.Ad.Interstitial.Impression -= OnFullBannerImpression;
    }

    void OnBannerClick()
    {
        Debug.Log("Banner click");
        if (Recorder.Recording)
        {
            Recorder.Pause();
            // The Was* flags record what Resume restores; Resume clears them.
            GlobalVariables.WasRecording = true;
        }

        if (MainSource.isPlaying)
        {
            MainSource.Pause();
            GlobalVariables.WasPlaying = true;
            Debug.Log("MainSource.isPlaying "+gameObject.name);
        }

        GlobalVariables.FullScreenBannerShow = true;

        PausePanel.SetActive(true);
    }

    /// <summary>
    /// Repeats OnBannerClick's steps for an interstitial impression. It only sets flags and never
    /// clears them, so a second ad event before Resume keeps the flags set by the first.
    /// </summary>
    void OnFullBannerImpression()
    {
        Debug.Log("Banner click");
        if (Recorder.Recording)
        {
            Recorder.Pause();
            GlobalVariables.WasRecording = true;
        }

        if (MainSource.isPlaying)
        {
            MainSource.Pause();
            GlobalVariables.WasPlaying = true;
            Debug.Log(MainSource.isPlaying);
        }

        GlobalVariables.FullScreenBannerShow = true;

        PausePanel.SetActive(true);
    }

    /// <summary>
    /// Goes on with what an ad paused and hides PausePanel, whose click calls this.
    /// </summary>
    public void Resume()
    {
        if (GlobalVariables.WasRecording)
        {
            Recorder.Unpause();
        }

        if (GlobalVariables.WasPlaying)
        {
            MainSource.UnPause();
        }

        GlobalVariables.WasRecording = GlobalVariables.WasPlaying = GlobalVariables.FullScreenBannerShow = false;

        PausePanel.SetActive(false);
    }
}
