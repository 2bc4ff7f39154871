/*
 * Turns NGUI press events into button state: OnPress feeds the pressingTriggerIn chain, which
 * Start wires first to this script's MyOnPress and then to the StateOfTheElement on the same
 * object, so both apply the same rules. With LongPress, each press-down toggles the sprite and
 * buttonPressed, and release is ignored. Otherwise the active sprite shows only while the button
 * is held. Each press-down raises BUTTON_EVENT for a polling script to consume.
 */
using UnityEngine;

public class ButtonPressScript : MonoBehaviour
{
  
    public delegate void PressingButtonEvent(bool pressed);                       //Определяем тип делегата.
    public Sprite ActiveSprite;
    public Sprite DiactiveSprite;
    public bool LongPress;
    public bool OncePressable;
    public bool buttonPressed;

    [HideInInspector]
    public bool BUTTON_EVENT;

    public PressingButtonEvent pressingTriggerIn;
    public PressingButtonEvent pressingTriggerOut;




    void Start()
    {

        PlayerPrefs.SetInt("Button", 0);
        buttonPressed = false;
        GetComponent<UISprite>().spriteName = DiactiveSprite.name;
        //Выделяем память под делегат и соединяем его с методом MyOnPress

        pressingTriggerIn = new PressingButtonEvent(MyOnPress);
        pressingTriggerOut = new PressingButtonEvent(MyOnPress);

        // += appends, so this script's handler runs before the element state handler.
        pressingTriggerIn += GetComponent<StateOfTheElement>().MyOnPress;
        pressingTriggerOut += GetComponent<StateOfTheElement>().MyOnPress;

    }																		   //+= признак добавить метод


	// Update is called once per frame
	void Update () {
       
	}
    /// <summary>
    /// Called with true on press-down and false on release; forwatch also calls it with true to
    /// simulate a press.
    /// </summary>
    public void OnPress(bool pressed)
    {
        if (pressed)
            pressingTriggerIn(true);
        else
            pressingTriggerIn(false);

    }

    public void MyOnPress(bool pressed)
    {

        if (pressed)
        {
            if (LongPress)
            {
                if (!buttonPressed)
                {
                    GetComponent<UISprite>().spriteName = ActiveSprite.name;
                    buttonPressed = true;

                }
                else
                {
                    GetComponent<UISprite>().spriteName = DiactiveSprite.name;
                    buttonPressed = false;
                }
            }
            else
            {
                GetComponent<UISprite>().spriteName = ActiveSprite.name;
                buttonPressed = true;

            }
            BUTTON_EVENT = true;
        }
       else if (!LongPress)
        {
            if (!OncePressable)
            {
                GetComponent<UISprite>().spriteName = DiactiveSprite.name;
            }
            // Cleared even when OncePressable keeps the active sprite shown.
            buttonPressed = false;
        }

     
    }


}
