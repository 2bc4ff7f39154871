using UnityEngine;

/// <summary>
/// button that saves the take in "RecordAudioSource" as a WAV in persistentDataPath.
/// </summary>
public class SaveButton : MonoBehaviour
{
    void Update()
    {
        if (GetComponent<StateOfTheElement>().EVENT_ACTIVE)
        {
            GetComponent<StateOfTheElement>().EVENT_ACTIVE = false;
            // Without ".wav" the saver adds a time stamp; outside temp/ the save is listed.
            Camera.main.GetComponent<SavWav>().Save(GameObject.Find("RecordAudioSource").GetComponent<AudioSource>().clip, "Record");
        }
    }
}
