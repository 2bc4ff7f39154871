/*
 * Keeps a logical on/off state for a button without touching visuals, applying the same toggle or
 * momentary rules as ButtonPressScript, whose delegate chain calls MyOnPress. EVENT_ACTIVE is set
 * on each press-down and is not cleared here.
 */
using UnityEngine;

public class StateOfTheElement : MonoBehaviour {
    public bool ElementIsActive;
    public bool EVENT_ACTIVE;
    bool longPress;
	// Use this for initialization
	void Start () {
        if (GetComponent<ButtonPressScript>() != null)
        {
            longPress = GetComponent<ButtonPressScript>().LongPress;
        }
        if (GetComponent<ColorButtonOnPress>() != null)
        {
            // Read second, so when both scripts are present this one's mode wins.
            longPress = GetComponent<ColorButtonOnPress>().LongPress;
        }
	}

	void Update () {

	}
	
    public void MyOnPress(bool pressed)
    {
        if (pressed)
        {

            if (longPress)
            {
                if (!ElementIsActive)
                {
                    ElementIsActive = true;

                }
                else
                {
                    ElementIsActive = false;
                }
            }
            else
            {
                ElementIsActive = true;

            }
            EVENT_ACTIVE = true;
        }
        else if (!longPress)
        {
            ElementIsActive = false;
        }
    }
}
