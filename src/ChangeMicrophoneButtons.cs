/*
 * A click runs an action that Start picks from btn: GoLeft sets the PlayerPrefs key comleft to 1
 * and GoRight sets comright to 1. A GoLeft button also deactivates its own object 0.2 seconds
 * after Start.
 */
using UnityEngine;

public class ChangeMicrophoneButtons : MonoBehaviour
{
    funk move;
    public ButtonType btn;

    public ChangeMicrophoneButtons() { }

    void Start()
    {
        switch(btn)
        {
                
            case ButtonType.GoLeft:
                move = delegate
                           {
                               PlayerPrefs.SetInt("comleft", 1);
                           };
                Invoke("MySetActiveFalse",0.2F);
                break;

            case ButtonType.GoRight:
            move = delegate
                       {
                           PlayerPrefs.SetInt("comright", 1);
                       };
            break;
        }

    }

    void OnClick()
    {
        Debug.Log("Move");
        move();
    }



    private void MySetActiveFalse()
    {
        gameObject.SetActive(false);
    }
}
