using UnityEngine;

/// <summary>
/// State shared by the recorder's scripts; the instance on "GlobalVar" holds one noise clip per
/// microphone. ChoosedMicrophone is 1-based.
/// </summary>
public class GlobalVariables : MonoBehaviour
{
    public AudioClip[] MicrophoneSounds;

    public static bool FullScreenBannerShow, RecordStarted, FirstRecordHasBeenRecorded, WasRecording, WasPlaying, BottomPanelReady;
    public static GameObject LastLine;
    public static int AmountOfRecords;
    public static int ChoosedMicrophone = 1;
}
