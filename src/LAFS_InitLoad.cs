using UnityEngine;

/// <summary>
/// A press opens the file browser; the sound chosen there is loaded onto Obj_playButton. The load
/// handler does nothing.
/// </summary>
public class LAFS_InitLoad : MonoBehaviour
{
    public GameObject Obj_LAFS_main;
    public GameObject Obj_playButton;


    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnPress(bool pressed)
    {
        if (pressed)
        {
            Obj_LAFS_main.GetComponent<LAFS_MainScr>().Init(Obj_playButton);
        }

    }

    void OnAudioLadedFromSystem()
    {
    }
}
