using UnityEngine;

/// <summary>
/// button that plays and stops the take in "RecordAudioSource".
/// </summary>
public class PlayButton : MonoBehaviour
{
    void Update()
    {
        if (GetComponent<StateOfTheElement>().EVENT_ACTIVE)
        {
            GetComponent<StateOfTheElement>().EVENT_ACTIVE = false;
            if (GetComponent<ButtonPressScript>().buttonPressed)
            {
                GameObject.Find("RecordAudioSource").GetComponent<AudioSource>().Play();
                PlayerPrefs.SetInt("fplay", 1);
            }
            else
            {
                GameObject.Find("RecordAudioSource").GetComponent<AudioSource>().Stop();
                PlayerPrefs.SetInt("fplay", 0);
            }
        }
        // A take that played to its end releases the button, unless an ad paused it.
        else if (GetComponent<ButtonPressScript>().buttonPressed && !GlobalVariables.WasPlaying && !GameObject.Find("RecordAudioSource").GetComponent<AudioSource>().isPlaying)
        {
            GetComponent<ButtonPressScript>().OnPress(true);
            GetComponent<ButtonPressScript>().OnPress(false);
        }
    }
}
