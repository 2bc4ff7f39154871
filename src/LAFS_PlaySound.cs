using UnityEngine;

/// <summary>
/// Toggles play and stop on press; does nothing without a clip.
/// </summary>
public class LAFS_PlaySound : MonoBehaviour {


	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void OnPress(bool pressed)
    {
        if(pressed && GetComponent<AudioSource>().clip != null)
        {
            if(GetComponent<AudioSource>().isPlaying)
            {
                GetComponent<AudioSource>().Stop();
            }
            else
            {
                GetComponent<AudioSource>().Play();
            }
        }
    }
}
