using UnityEngine;

/// <summary>
/// Closes the running take into TempClip and records on; the take saved at stop is TempClip followed
/// by what was recorded after.
/// </summary>
public class OverdubBtn : MonoBehaviour
{
    public static AudioClip TempClip;

    void OnClick()
    {
        GameObject.Find("Button_RECORD").GetComponent<MicrophoneRecord>().PrepareClipForOverdub();
    }

    public void SetClipInTemp(AudioClip clip)
    {
        TempClip = clip;
    }

    /// <summary>
    /// clip becomes earlier followed by clip, with clip's channels and rate.
    /// </summary>
    public void ConcatenateClips(ref AudioClip clip, AudioClip earlier)
    {
        float[] first = new float[earlier.samples * earlier.channels];
        float[] second = new float[clip.samples * clip.channels];
        earlier.GetData(first, 0);
        clip.GetData(second, 0);

        AudioClip joined = AudioClip.Create(clip.name, (first.Length + second.Length) / clip.channels, clip.channels, clip.frequency, false);
        joined.SetData(first, 0);
        joined.SetData(second, first.Length / clip.channels);
        clip = joined;
    }
}
