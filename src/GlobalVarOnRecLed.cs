using UnityEngine;
/// <summary>
/// Global var on rec led.
/// </summary>
public class GlobalVarOnRecLed : MonoBehaviour
{
    /// <summary>
    /// Static flags shared by all instances.
    /// </summary>
    public static bool AllClipRecording, recordExisting, showPath;
    // Use this for initialization
    void Start() { }
	
    // Update is called once per frame
    void Update() { }

    void OnPress(bool pressed)
    {
        // Toggling only works once a record exists.
        if (recordExisting == true && pressed)
        {
            AllClipRecording = !AllClipRecording;
            gameObject.GetComponent<ButtonPressScript>().enabled = true;
        }
        
    }
}
