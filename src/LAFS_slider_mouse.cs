/*
 * Tracks one pointer for the LAFS slider scripts. Each frame it sets isPressed and converts the
 * mouse or first-touch position to world coordinates scaled by 360, stored in Pos. The Windows
 * editor, the Windows player and the OS X editor read the mouse; every other platform reads
 * touches.
 */
using UnityEngine;

public class LAFS_slider_mouse : MonoBehaviour
{
    public bool isPC;
    public Vector3 Pos;
    public bool isPressed;

    // Use this for initialization
    void Start()
    {
        if (Application.platform == RuntimePlatform.WindowsEditor)
        {
            isPC = true;
        }

        if (Application.platform == RuntimePlatform.WindowsPlayer)
        {
            isPC = true;
        }

        if (Application.platform == RuntimePlatform.OSXEditor)
        {
            isPC = true;
        }

        Input.multiTouchEnabled = false;
        // With touches simulating the mouse, the mouse-button calls in other LAFS scripts also
        // react to a finger.
        Input.simulateMouseWithTouches = true;
    }

    // Update is called once per frame
    void Update()
    {

        if (!isPC)
        {
            //mobile
            if (Input.touchCount == 0)
            {
                // With no touch, Pos keeps its last value. On desktop, Pos follows the mouse even
                // when no button is held.
                isPressed = false;
            }
            else
            {
                isPressed = true;
                Pos = Input.GetTouch(0).position;
                Pos = Camera.main.ScreenToWorldPoint(Pos);
                Pos = new Vector3(Pos.x * 360f, Pos.y * 360f, 0f);
                Debug.Log(Pos);
            }


        }
        else
        {
            //desctop
            if (Input.GetMouseButton(0))
            {
                isPressed = true;
            }
            else
            {
                isPressed = false;
            }

            Pos = Input.mousePosition;
            Pos = Camera.main.ScreenToWorldPoint(Pos);
            Pos = new Vector3(Pos.x * 360f, Pos.y * 360f, 0f);

        }

    }

    public bool isMouseInBox(GameObject Obj, float Vc_x, float Vc_y, float Vsc_x, float Vsc_y)
    {
        // Adds local positions up the parents until an object named Panel or Main Camera, giving
        // the box centre. A 50 by 75 box centred at (10, -80) accepts x in (-15, 35) and y in
        // (-117.5, -42.5), with the edges excluded.
        while (Obj.name != "Panel" && Obj.name != "Main Camera")
        {
            Vc_x += Obj.transform.localPosition.x;
            Vc_y += Obj.transform.localPosition.y;
            Obj = Obj.transform.parent.gameObject;
        }

        if (Pos.x > Vc_x - Vsc_x / 2f && Pos.x < Vc_x + Vsc_x / 2f && Pos.y > Vc_y - Vsc_y / 2f && Pos.y < Vc_y + Vsc_y / 2f)
        {
            return true;
        }
        else
        {
            return false;
        }
    }
}
