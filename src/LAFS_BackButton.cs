using UnityEngine;

/// <summary>
/// Closes the file browser on press-down.
/// </summary>
public class LAFS_BackButton : MonoBehaviour {


	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update ()
    {
	
	}

    /// <summary>
    /// Finds the browser by the "LAFS_Panel" object, which must be active.
    /// </summary>
    void OnPress(bool pressed)
    {
        if(pressed)
        {
            GameObject.Find( "LAFS_Panel" ).transform.parent.GetComponent<LAFS_MainScr>().CloseWindow();
        }
    }
}
