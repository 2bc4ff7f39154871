/*
 * Runs an in-game browser for picking a wav or mp3 file. Init shows the panel and remembers which
 * object gets the clip. LoadFileSystem lists a directory's folders and audio files, and each list
 * element calls back into LoadFileSystem or LoadAudioFile. The coroutine reads the file through
 * WWW, and LoadAudioFile_Fin puts the clip on the remembered AudioSource and closes the panel. The
 * current folder is saved under the PlayerPrefs key LAFS_path.
 */
using UnityEngine;
using System.Collections;
using System.IO;

public class LAFS_MainScr : MonoBehaviour {

    public GameObject Obj_hide;
    public AudioClip LoadedClip;
    public bool isClearSavedPath;
    GameObject Obj_panel;
    GameObject Obj_main;
    GameObject Obj_for_clip;
    string V_current_path;
    string V_ran;

    /// <summary>
    /// Stretches the panel over the UI Root on the left, right and top. Its bottom sits at a Banner
    /// object's top edge less two units when a Banner exists, otherwise at the UI Root's bottom.
    /// </summary>
    void Awake() {
        Obj_panel = transform.FindChild( "LAFS_Panel" ).gameObject;
        Obj_main = Obj_panel.transform.FindChild( "LAFS_main_panel" ).gameObject;
        
        Obj_panel.GetComponent<UISprite>().leftAnchor.target = GameObject.Find("UI Root").transform;
        Obj_panel.GetComponent<UISprite>().leftAnchor.relative = 0;

        Obj_panel.GetComponent<UISprite>().rightAnchor.target = GameObject.Find("UI Root").transform;
        Obj_panel.GetComponent<UISprite>().rightAnchor.relative = 1;

        Obj_panel.GetComponent<UISprite>().topAnchor.target = GameObject.Find("UI Root").transform;
        Obj_panel.GetComponent<UISprite>().topAnchor.relative = 1;

        if ( GameObject.Find( "Banner" ) != null ) {

            Obj_panel.GetComponent<UISprite>( ).bottomAnchor.target = GameObject.Find( "Banner" ).transform;
            Obj_panel.GetComponent<UISprite>( ).bottomAnchor.relative = 1;
            Obj_panel.GetComponent<UISprite>( ).bottomAnchor.absolute = -2;
            
        } else {
            Obj_panel.GetComponent<UISprite>().bottomAnchor.target = GameObject.Find("UI Root").transform;
            Obj_panel.GetComponent<UISprite>().bottomAnchor.relative = 0;
        }
    }

    void Start ()
    {

	}

    void Update()
    {
        // Setting isClearSavedPath, for example in the Inspector, erases the saved LAFS_path once.
        // V_current_path is left unchanged.
        if ( isClearSavedPath ) {
            isClearSavedPath = false;
            PlayerPrefs.SetString( "LAFS_path" , string.Empty );
        }
    }

    /// <summary>
    /// Obj must carry an AudioSource, since LoadAudioFile_Fin assigns the clip to it. Obj_hide
    /// stays hidden until the browser closes.
    /// </summary>
    public void Init( GameObject Obj ) {
        Obj_panel.SetActive( true );
        Obj_for_clip = Obj;

        PreloadFileSystem();

        Obj_hide.SetActive( false );

    }

    public void CloseWindow() {
        Obj_hide.SetActive( true );
        Obj_panel.SetActive( false );
    }

    void PreloadFileSystem() {
        if ( V_current_path == string.Empty || V_current_path == null ) {
            V_current_path = PlayerPrefs.GetString( "LAFS_path" );
        }

        if ( ( V_current_path == string.Empty || V_current_path == null ) ) {
            V_ran = Application.persistentDataPath; //windows || + mac
            // Keeps the characters before the first slash or backslash, then appends '/'.
            // "C:/Users/app/data" becomes "C:/", and a path starting with '/' becomes "/".
            for ( int i = 0 ; i < V_ran.Length ; i++ ) {
                if ( V_ran[i] == '/' || V_ran[i] == '\\' ) {
                    break;
                }
                V_current_path += V_ran[i];
            }

            V_current_path += '/';

        }

        LoadFileSystem( V_current_path );

    }

    public void LoadFileSystem( string V_path ) {
        // A missing directory leaves the list, the label and the saved path as they were.
        if ( Directory.Exists( V_path ) ) {
            Obj_panel.transform.FindChild( "LAFS_UpperPanel" ).FindChild( "LAFS_label_way" ).GetComponent<UILabel>().text = V_path;
            PlayerPrefs.SetString( "LAFS_path" , V_path );
            V_current_path = V_path;

            // Names are cut from the end of the parent path, so "/a/" plus "/a/b"
            // shows "b".
            int V_name_start = V_path.Length;

            ClearFileBrowser();
            GameObject V_ele;

                string[] path_folder = Directory.GetDirectories( V_path );

                // At most 100 folders and at most 300 files are examined. The file cap counts
                // files before the extension filter.
                for ( int i = 0 ; i < path_folder.Length ; i++ ) {
                    if ( i >= 100 ) {
                        break;
                    }

                    string V_path_new = string.Empty;

                    for ( int j = V_name_start ; j < path_folder[i].Length ; j++ ) {
                        V_path_new += path_folder[i][j];
                    }

                    V_ele = Obj_main.GetComponent<LAFS_SliderSystem>().AddElement( false );
                    // Folder paths get a trailing '/'. The name cut needs it when the folder is
                    // opened, and GoBackFolder skips it.
                    V_ele.GetComponent<LAFS_slider_element>().SetPath( path_folder[i] + "/" , V_path_new , string.Empty , true );

                }

                string[] path_file = Directory.GetFiles( V_path );
                for ( int i = 0 ; i < path_file.Length ; i++ ) {
                    if ( i >= 300 ) {
                        break;
                    }
                    string V_path_new = string.Empty;
                    for ( int j = V_name_start ; j < path_file[i].Length ; j++ ) {
                        V_path_new += path_file[i][j];
                    }

                    string V_type = string.Empty;
                    // The type is just the last three characters, compared case-sensitively.
                    // "a.mp3" is listed, while "a.MP3" and "a.flac" are left out.
                    for ( int j = 0 ; j < 3 ; j++ ) {
                        V_type += path_file[i][path_file[i].Length - 3 + j];
                    }

                    if ( V_type == "wav" || V_type == "mp3" ) {
                        V_ele = Obj_main.GetComponent<LAFS_SliderSystem>().AddElement( false );
                        V_ele.GetComponent<LAFS_slider_element>().SetPath( path_file[i] , V_path_new , V_type , false );
                    }
                }

            Obj_main.GetComponent<LAFS_SliderSystem>().V_up_time_sv = 2;
        }
    }

    void ClearFileBrowser() {
        GameObject Obj_new = Obj_main.transform.FindChild( "LAFS_slider_Anchor" ).gameObject;
        // Destroy takes effect only after the current frame's update, so childCount and the
        // indexes stay steady during this loop.
        for ( int i = 0 ; i < Obj_new.transform.childCount ; i++ ) {
            Destroy( Obj_new.transform.GetChild( i ).gameObject );
        }

        Obj_main.GetComponent<LAFS_SliderSystem>().SliderUp( true , 1f , 0 );
    }

    public void GoBackFolder() {
        int V_separator = 0;

        // Starting at Length-2 skips the trailing separator. For "C:/a/b/" the loop finds '/' at
        // index 4 and loads "C:/a/". For "C:/" it finds none, so the separator stays 0.
        for ( int i = V_current_path.Length - 2 ; i >= 0 ; i-- ) {
            if ( V_current_path[i] == '\\' || V_current_path[i] == '/' ) {
                V_separator = i;
                break;
            }
        }

        // With the separator at 1 or less, a root is reached; only on iPhone does it move to "/".
        if ( V_separator > 1 ) {
            string new_path = string.Empty;

            for ( int i = 0 ; i <= V_separator ; i++ ) {
                new_path += V_current_path[i];
            }

            LoadFileSystem( new_path );
        } else if ( Application.platform == RuntimePlatform.IPhonePlayer ) {
            LoadFileSystem( "/" );
        }
    }

    public void LoadAudioFile( string path ) {
        if ( File.Exists( path ) ) {
            FileInfo FI = new FileInfo( path );
  
            // Files over 2097152 bytes are not loaded. The message label is shown instead, and
            // LAFS_MessageError fades it.
            if ( FI.Length > 2097152 ) {
                Obj_panel.transform.FindChild("LAFS_UpperPanel").FindChild("LAFS_label_message").GetComponent<UILabel>().alpha = 1f;
            } else {
                StartCoroutine( LoadAudioFileCoroutine( path ) );
            }
        }
    }

    void LoadAudioFile_Fin() {
        Obj_hide.SetActive( true );
        Obj_for_clip.GetComponent<AudioSource>().clip = LoadedClip;
        LoadedClip = null;
        Obj_panel.SetActive( false );
    }

    IEnumerator LoadAudioFileCoroutine( string path ) {

        AudioClip clip = null;

        string type = string.Empty;
        for ( int i = path.Length - 3 ; i < path.Length ; i++ ) {
            type += path[i];
        }

        // Three URL prefixes are tried in turn, each only after the previous one reports an error.
        // If all three fail, the error is logged and nothing is assigned.
        WWW www = new WWW("file: //" + path);  //под Android надо указать три слеша!!! под виндой - два!

        yield return www;

        if ( www.error != null ) {
            Debug.Log( www.error );

            www = new WWW( "file://" + path );
            yield return www;
            if ( www.error != null ) {
                Debug.Log( www.error );
                www = new WWW( "file:///" + path );
                yield return www;
                if ( www.error != null ) {
                    Debug.Log( www.error );
                }
            }
        }


        if ( www.error == null ) { //когда загрузили - мы сохраняем звук в клипе.
            if ( type == "mp3" ) {
                clip = www.GetAudioClip( false , false , AudioType.MPEG );
            } else if ( type == "wav" ) {
                clip = www.GetAudioClip( false , false , AudioType.WAV );
            }

            // The clip is handed over only at full progress. LoadAudioFile_Fin clears LoadedClip
            // once the AudioSource holds it.
            if ( www.progress == 1f ) {
                LoadedClip = clip;
                LoadedClip.name = "SystemFile";
                clip = null;
                LoadAudioFile_Fin();
            }

        }

        www = null;

        // Runs after success and after failure alike, releasing assets that nothing references any
        // more.
        Resources.UnloadUnusedAssets();
    }
}
