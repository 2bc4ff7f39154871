/*
 * Tints the UISprite with Pressed or Default on NGUI press events. A toggle (LongPress) swaps the
 * tint on each press-down and ignores release; a momentary button stays Pressed only while held.
 */
using UnityEngine;

public class ColorButtonOnPress : MonoBehaviour
{

    public Color Default;
    public Color Pressed;
    public bool LongPress;
    bool active;
    // Use this for initialization
    void Start()
    {
        active = false;
        GetComponent<UISprite>().color = Default;

    }

    // Update is called once per frame
    void Update()
    {

    }
    void OnPress(bool pressed)
    {
        if (pressed)
        {
            if (LongPress)
            {
                if (active)
                {
                    GetComponent<UISprite>().color = Default;
                }
                else
                {
                    GetComponent<UISprite>().color = Pressed;
                }
                // active tracks the toggle, so the first press tints Pressed and the second
                // restores Default.
                active = !active;
            }
            else
            {
                GetComponent<UISprite>().color = Pressed;
            }
        }
        else
            if (!LongPress)
            {
                GetComponent<UISprite>().color = Default;
            }
    }
}
