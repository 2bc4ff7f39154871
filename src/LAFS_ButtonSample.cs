/*
 * A short tap plays or stops this object's AudioSource clip. Holding longer than V_timer_reload
 * seconds stops the sound and opens the LAFS browser, with this object as the one that receives
 * the loaded clip. With no clip, a press opens the browser at once.
 */
using UnityEngine;

public class LAFS_ButtonSample : MonoBehaviour
{
    public GameObject Obj_LAFS;
    public float V_timer_reload = 2f;

    bool isPressed;
    float V_Timer;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (isPressed)
        {
            // Update compares the hold against the press time saved in OnPress. With the default
            // of 2, the browser opens once the hold passes 2 seconds.
            if (Time.time - V_Timer > V_timer_reload)
            {
                //OnLongHold
                GetComponent<AudioSource>().Stop();
                isPressed = false;
                Obj_LAFS.GetComponent<LAFS_MainScr>().Init(gameObject);
            }
        }
    }

    void OnPress(bool pressed)
    {
        if (pressed)
        {
            if (GetComponent<AudioSource>().clip != null)
            {
                isPressed = true;
                V_Timer = Time.time;
            }
            else
            {
                Obj_LAFS.GetComponent<LAFS_MainScr>().Init(gameObject);
            }

        }
        else
        {
            // After a long hold, Update has already cleared isPressed, so the release does not
            // toggle playback. OnDragOut clears it too, cancelling both the tap and the hold.
            if (isPressed)
            {
                if (GetComponent<AudioSource>().clip != null)
                {
                    if (GetComponent<AudioSource>().isPlaying)
                    {
                        GetComponent<AudioSource>().Stop();
                    }
                    else
                    {
                        GetComponent<AudioSource>().Play();
                    }
                }
            }
            isPressed = false;
        }
    }

    void OnDragOut()
    {
        isPressed = false;
    }


}
