using UnityEngine;
/// <summary>
///  Save settings: TextAdvise
/// </summary>
public class DontShowNextTimeScr : MonoBehaviour
{
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    /// <summary>
    /// Toggles the LED and saves the matching "NotShow" value.
    /// </summary>
    void OnPress(bool pressed)
    {
        if (pressed)
        {
            // The stored value is the opposite of the LED state before the toggle.
            if (!transform.FindChild("Led").GetComponent<StateOfTheElement>().ElementIsActive)
            {
                transform.FindChild("Led").GetComponent<ButtonPressScript>().OnPress(true);
                PlayerPrefs.SetInt("NotShow", 1);
            }
            else
            {
                transform.FindChild("Led").GetComponent<ButtonPressScript>().OnPress(true);
                PlayerPrefs.SetInt("NotShow", 0);
            }
        }
    }
}
