using UnityEngine;

/// <summary>
/// The scrolling list of the file browser: rows under "LAFS_slider_Anchor", a position from 1 (start
/// of the list) to 0 (end) on each axis, scrolled by dragging inside the panel or by the scrollbar
/// handle.
/// </summary>
public class LAFS_SliderSystem : MonoBehaviour {

    public float V_element_size = 80;
    public Texture Tex_folder = new Texture { name = "LAFS_folder" };
    public Texture Tex_file = new Texture { name = "LAFS_file" };

    bool isHorizontal;
    int V_up_time;
    int V_stasis_timer;
    Vector2 V_slider_pos = new Vector2( 1f , 1f );
    Vector2 Slider_size = new Vector2( 1f , 1f );
    Vector2 V_content;
    bool isDragging;
    Vector3 V_last_pointer;
    GameObject Obj_slider;

    /// <summary>
    /// Lays the rows out again after this many updates.
    /// </summary>
    public int V_up_time_sv {
        set {
            V_up_time = value;
        }
    }

    public Vector2 V_slider_pos_sv {
        get {
            return V_slider_pos;
        }
    }

    public Vector2 Slider_size_sv {
        get {
            return Slider_size;
        }
    }

    /// <summary>
    /// Updates since the list last moved.
    /// </summary>
    public int V_stasis_timer_sv {
        get {
            return V_stasis_timer;
        }
    }

    void Start () {
        foreach ( Transform child in transform ) {
            if ( child.GetComponent<LAFS_Slider_Trigger>( ) != null ) {
                Obj_slider = child.gameObject;
                Obj_slider.GetComponent<LAFS_Slider_Trigger>( ).Table_sv = gameObject;
            }
        }
    }

    void Update () {
        V_stasis_timer++;

        if ( V_up_time > 0 && --V_up_time == 0 ) {
            Relayout( );
        }

        LAFS_slider_mouse mouse = GameObject.Find( "Main Camera" ).GetComponent<LAFS_slider_mouse>( );
        bool onHandle = Obj_slider != null && Obj_slider.GetComponent<LAFS_Slider_Trigger>( ).isPressed_sv;
        if ( !mouse.isPressed || onHandle ) {
            isDragging = false;
        } else if ( !isDragging ) {
            isDragging = mouse.isMouseInBox( gameObject , 0f , 0f , GetComponent<UIPanel>( ).width , GetComponent<UIPanel>( ).height );
            V_last_pointer = mouse.Pos;
        } else {
            // Content follows the pointer: dragging up shows rows further down the list.
            Vector3 delta = mouse.Pos - V_last_pointer;
            V_last_pointer = mouse.Pos;
            if ( isHorizontal && V_content.x > 0 ) {
                SliderUp( false , V_slider_pos.x + delta.x / V_content.x , 0 );
            } else if ( !isHorizontal && V_content.y > 0 ) {
                SliderUp( true , V_slider_pos.y - delta.y / V_content.y , 0 );
            }
        }
    }

    /// <summary>
    /// One more row, a column when isRow_x is false; the row is placed after the others.
    /// </summary>
    public GameObject AddElement( bool isRow_x ) {
        isHorizontal = isRow_x;
        GameObject Obj_anchor = transform.FindChild( "LAFS_slider_Anchor" ).gameObject;

        GameObject Obj_new = NGUITools.AddChild( Obj_anchor );
        Obj_new.name = "LAFS_element";
        UISprite sprite = Obj_new.AddComponent<UISprite>( );
        sprite.width = isHorizontal ? (int)V_element_size : (int)GetComponent<UIPanel>( ).width - 40;
        sprite.height = isHorizontal ? (int)GetComponent<UIPanel>( ).height - 40 : (int)V_element_size;
        Obj_new.AddComponent<BoxCollider>( );
        Obj_new.AddComponent<LAFS_Slider_DragObj>( ).Obj_panel = gameObject;
        LAFS_slider_element element = Obj_new.AddComponent<LAFS_slider_element>( );
        element.Tex_folder = Tex_folder;
        element.Tex_file = Tex_file;
        NGUITools.AddChild<UILabel>( Obj_new ).name = "LAFS_element_Label";
        NGUITools.AddChild<UITexture>( Obj_new ).name = "LAFS_element_Ico";

        Obj_new.transform.localPosition = RowPosition( Obj_anchor.transform.childCount - 1 );
        return Obj_new;
    }

    /// <summary>
    /// Sets the position on one axis (isY picks y) and the updates counted since the list moved.
    /// </summary>
    public void SliderUp( bool isY , float V_pos , int V_stasis ) {
        V_pos = Mathf.Clamp( V_pos , 0f , 1f );
        if ( isY ) {
            V_slider_pos.y = V_pos;
        } else {
            V_slider_pos.x = V_pos;
        }
        V_stasis_timer = V_stasis;
        Place( );
    }

    /// <summary>
    /// A scrollbar handle coordinate, in this panel's space, to a position on the list's axis.
    /// </summary>
    public void SliderCoorToPos( float x , float y ) {
        float track = isHorizontal ? GetComponent<UIPanel>( ).width - HandleSize( ).x : GetComponent<UIPanel>( ).height - HandleSize( ).y;
        if ( track <= 0 ) {
            return;
        }
        if ( isHorizontal ) {
            SliderUp( false , 0.5f - x / track , 0 );
        } else {
            SliderUp( true , 0.5f + y / track , 0 );
        }
    }

    Vector3 RowPosition( int i ) {
        if ( isHorizontal ) {
            return new Vector3( -GetComponent<UIPanel>( ).width / 2f + V_element_size * ( i + 0.5f ) , 0f , 0f );
        }
        return new Vector3( 0f , GetComponent<UIPanel>( ).height / 2f - V_element_size * ( i + 0.5f ) , 0f );
    }

    Vector2 HandleSize( ) {
        if ( Obj_slider == null ) {
            return new Vector2( 0f , 0f );
        }
        return new Vector2( Obj_slider.GetComponent<UISprite>( ).width , Obj_slider.GetComponent<UISprite>( ).height );
    }

    /// <summary>
    /// Rows in order from the start, and how much of the list is out of view.
    /// </summary>
    void Relayout( ) {
        Transform Obj_anchor = transform.FindChild( "LAFS_slider_Anchor" );
        for ( int i = 0 ; i < Obj_anchor.childCount ; i++ ) {
            Obj_anchor.GetChild( i ).localPosition = RowPosition( i );
        }
        float length = Obj_anchor.childCount * V_element_size;
        V_content = new Vector2( Mathf.Clamp( length - GetComponent<UIPanel>( ).width , 0f , length ) , Mathf.Clamp( length - GetComponent<UIPanel>( ).height , 0f , length ) );
        Slider_size = new Vector2( length > 0 ? Mathf.Clamp( GetComponent<UIPanel>( ).width / length , 0f , 1f ) : 1f , length > 0 ? Mathf.Clamp( GetComponent<UIPanel>( ).height / length , 0f , 1f ) : 1f );
        Place( );
    }

    /// <summary>
    /// Moves the rows and the handle to the position.
    /// </summary>
    void Place( ) {
        Transform Obj_anchor = transform.FindChild( "LAFS_slider_Anchor" );
        Vector2 handle = HandleSize( );
        if ( isHorizontal ) {
            Obj_anchor.localPosition = new Vector3( -( 1f - V_slider_pos.x ) * V_content.x , 0f , 0f );
        } else {
            Obj_anchor.localPosition = new Vector3( 0f , ( 1f - V_slider_pos.y ) * V_content.y , 0f );
        }
        if ( Obj_slider != null ) {
            Obj_slider.transform.localPosition = isHorizontal
                ? new Vector3( ( 0.5f - V_slider_pos.x ) * ( GetComponent<UIPanel>( ).width - handle.x ) , -( GetComponent<UIPanel>( ).height - handle.y ) / 2f , 0f )
                : new Vector3( ( GetComponent<UIPanel>( ).width - handle.x ) / 2f , ( V_slider_pos.y - 0.5f ) * ( GetComponent<UIPanel>( ).height - handle.y ) , 0f );
        }
    }
}
