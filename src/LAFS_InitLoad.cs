using UnityEngine;

/// <summary>
/// Press and load handlers that do nothing.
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
        }

    }

    void OnAudioLadedFromSystem()
    {
    }
}
