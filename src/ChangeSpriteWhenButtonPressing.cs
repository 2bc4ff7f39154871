/*
 * Mirrors another object's ButtonPressScript on this object's UISprite by polling its BUTTON_EVENT
 * flag every frame and clearing it once handled, so each press is seen by one watcher only. For a
 * toggle button it copies buttonPressed; for a momentary button each press flips this element
 * between its two sprites.
 */
using UnityEngine;

public class ChangeSpriteWhenButtonPressing : MonoBehaviour
{
    public GameObject ButtonReaction;
    public Sprite ActiveSprite;
    public Sprite DiactiveSprite;
    public bool ElementIsActive;
    bool EnebeledSprite;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (ButtonReaction.GetComponent<ButtonPressScript>().BUTTON_EVENT)
        {
            if (ButtonReaction.GetComponent<ButtonPressScript>().LongPress)
            {
                if (ButtonReaction.GetComponent<ButtonPressScript>().buttonPressed)
                {
                    GetComponent<UISprite>().spriteName = ActiveSprite.name;
                    ElementIsActive = true;

                }
                else
                {
                    GetComponent<UISprite>().spriteName = DiactiveSprite.name;
                    ElementIsActive = false;
                }
            }
            else
            {
                // EnebeledSprite remembers the last state set here: the first press shows
                // ActiveSprite, the second shows DiactiveSprite.
                if (!EnebeledSprite)
                {
                    GetComponent<UISprite>().spriteName = ActiveSprite.name;
                    ElementIsActive = true;
                }
                else
                {
                    GetComponent<UISprite>().spriteName = DiactiveSprite.name;
                    ElementIsActive = false;
                }
                EnebeledSprite = !EnebeledSprite;
            }

            // Consuming the flag stops the same press from being handled again next frame.
            ButtonReaction.GetComponent<ButtonPressScript>().BUTTON_EVENT = false;

        }

    }
}
