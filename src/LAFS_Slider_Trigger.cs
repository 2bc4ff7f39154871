/*
 * Drives a scrollbar handle. While a press that began inside the handle is held, each FixedUpdate
 * passes the pointer position plus a grab offset to Table's SliderCoorToPos. isHorizontal picks
 * which pointer axis is read, and isSlider_x picks which slider axis moves. Other code sets Table
 * and isSlider_x through the write-only properties.
 */
using UnityEngine;

public class LAFS_Slider_Trigger : MonoBehaviour {

    public bool isHorizontal;
    public GameObject Obj_camera;
    GameObject Table; //ссылка на основную таблицу предметов на слайдере

    //положение слайдера
    bool isSlider_x;
    bool isPressed;

    float V_div;

    public GameObject Table_sv {
        set {
            Table = value;
        }
    }

    public bool isSlider_x_sv {
        set {
            isSlider_x = value;
        }
    }

    public bool isPressed_sv {
        get {
            return isPressed;
        }
    }

    // Use this for initialization
    void Start() {
        if ( Obj_camera == null ) {
            Obj_camera = GameObject.Find( "Main Camera" );
        }
    }

    // Update is called once per frame
    void Update() {

        // Release is caught twice: here on mouse-up, and in FixedUpdate whenever the camera's
        // pointer is not pressed, which also covers touch.
        if ( Input.GetMouseButtonUp( 0 ) ) {
            isPressed = false;
        }

    }

    void FixedUpdate() {

        if ( !Obj_camera.GetComponent<LAFS_slider_mouse>( ).isPressed ) //стандартная ситуация на ПК
            isPressed = false;

        // Alpha is reset to 1 each step and drops to 0.75 only while dragging.
        GetComponent<UISprite>( ).alpha = 1f;

        if ( isPressed ) {
            //смена позиции слайдера
            GetComponent<UISprite>( ).alpha = 0.75f;

            float V_scroll_pos;

            if ( isHorizontal ) {
                V_scroll_pos = Obj_camera.GetComponent<LAFS_slider_mouse>( ).Pos.x;
            } else {
                V_scroll_pos = Obj_camera.GetComponent<LAFS_slider_mouse>( ).Pos.y;
            }

            if ( isSlider_x ) {
                Table.GetComponent<LAFS_SliderSystem>( ).SliderCoorToPos( V_scroll_pos + V_div , 0f ); //+V_div в старом интерфейсе использовался для запоминания позиции нажатия пальца. Сейчас полный миллиметраж, потому он дает ошибки.
            } else {
                Table.GetComponent<LAFS_SliderSystem>( ).SliderCoorToPos( 0f , V_scroll_pos + V_div );
            }

        } else {

            if ( Obj_camera.GetComponent<LAFS_slider_mouse>( ).isPressed && Obj_camera.GetComponent<LAFS_slider_mouse>( ).isMouseInBox( gameObject , 0f , 0f , GetComponent<UISprite>( ).width , GetComponent<UISprite>( ).height ) ) {
                // A grab starts only when Table's Slider_size_sv on the driven axis differs from
                // 1.
                if ( ( !isSlider_x && Table.GetComponent<LAFS_SliderSystem>( ).Slider_size_sv.y != 1f ) || ( isSlider_x && Table.GetComponent<LAFS_SliderSystem>( ).Slider_size_sv.x != 1f ) ) {
                    isPressed = true;

                    if ( !isHorizontal ) {
                        // V_div is the handle position minus the pointer position. A handle at y
                        // 100 grabbed at 90 gives 10; moving the pointer to 50 then sends 60.
                        V_div = transform.localPosition.y - Obj_camera.GetComponent<LAFS_slider_mouse>( ).Pos.y;
                    } else {
                        V_div = transform.localPosition.x - Obj_camera.GetComponent<LAFS_slider_mouse>( ).Pos.x;
                    }
                }


            }
        }

    }

}
