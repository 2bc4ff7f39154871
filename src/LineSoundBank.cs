using UnityEngine;

/// <summary>
/// The WAV file of one line of the takes list.
/// </summary>
public class LineSoundBank : MonoBehaviour
{
    public string RecordPath;
}
