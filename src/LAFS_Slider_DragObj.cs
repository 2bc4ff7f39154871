/*
 * Turns a short tap on a browser list element into isPresed, which LAFS_slider_element reads and
 * clears. A press counts only if it starts inside both the element and Obj_panel while the
 * element's summed position lies within ±700 by ±400. It is dropped if the pointer leaves the
 * element, the slider moves more than 0.01, or more than 60 frames pass before release.
 */
using UnityEngine;

public class LAFS_Slider_DragObj : MonoBehaviour {
    public GameObject Obj_panel;
    public bool isPresed;

    float x_size = 50;
    float y_size = 75;

    float V_div_x;
    float V_div_y;

    bool isWait;
    int V_timer;

    void Start () {
        // The 50 by 75 defaults are replaced by the sprite's size, which the hit tests use as the
        // box.
        x_size = GetComponent<UISprite>( ).width;
        y_size = GetComponent<UISprite>( ).height;
    }
	
    void Update () {

        if ( isWait && !GameObject.Find( "Main Camera" ).GetComponent<LAFS_slider_mouse>( ).isMouseInBox( gameObject , 0 , 0 , x_size , y_size ) ) {
            isWait = false;
        }

        if ( Obj_panel.GetComponent<LAFS_SliderSystem>( ).V_stasis_timer_sv != 1 ) {
            if ( Input.GetMouseButtonDown ( 0 ) ) {
                // Adds the local positions of this object and three ancestors, so the element
                // needs at least three parents above it.
                float x = transform.localPosition.x + transform.parent.localPosition.x + transform.parent.parent.localPosition.x + transform.parent.parent.parent.localPosition.x;
                if ( x > -700 && x < 700 ) {
                    float y = transform.localPosition.y + transform.parent.localPosition.y + transform.parent.parent.localPosition.y + transform.parent.parent.parent.localPosition.y;
                    if ( y > -400 && y < 400 ) {
                        if ( GameObject.Find( "Main Camera" ).GetComponent<LAFS_slider_mouse>( ).isMouseInBox( gameObject , 0 , 0 , x_size , y_size ) &&
                                GameObject.Find( "Main Camera" ).GetComponent<LAFS_slider_mouse>( ).isMouseInBox( Obj_panel , 0 , 0 , Obj_panel.GetComponent<UIPanel>( ).width , Obj_panel.GetComponent<UIPanel>( ).height ) ) {
                            V_div_x = Obj_panel.GetComponent<LAFS_SliderSystem>( ).V_slider_pos_sv.x;
                            V_div_y = Obj_panel.GetComponent<LAFS_SliderSystem>( ).V_slider_pos_sv.y;
                            V_timer = 0;
                            isWait = true;
                        }
                    }
                }
            }
        }

        // The release check runs before the scroll and frame checks, so a release in the same
        // frame as a small scroll still counts as a tap.
        if ( Input.GetMouseButtonUp ( 0 ) && isWait ) {
            isPresed = true;
            isWait = false;
        }

        if ( isWait ) {
            if ( Mathf.Abs ( V_div_x - Obj_panel.GetComponent<LAFS_SliderSystem>( ).V_slider_pos_sv.x ) > 0.01f ) {
                isWait = false;
            }

            if ( Mathf.Abs ( V_div_y - Obj_panel.GetComponent<LAFS_SliderSystem>( ).V_slider_pos_sv.y ) > 0.01f ) {
                isWait = false;
            }

            // The limit counts Update calls, so the time allowed for a tap depends on the frame
            // rate.
            V_timer++;

            if ( V_timer > 60 ) {
                isWait = false;
            }

        }

    }
}
