using UnityEngine;

/// <summary>
/// Moves the file browser up one folder on press-down.
/// </summary>
public class LAFS_BackFolderButton : MonoBehaviour {


	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void OnPress(bool pressed)
    {
        if(pressed)
        {
            GameObject.Find( "LAFS_Panel" ).transform.parent.GetComponent<LAFS_MainScr>().GoBackFolder();   
        }
    }
}
