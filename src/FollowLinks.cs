using UnityEngine;

/// <summary>
/// Opens Link on press-down.
/// </summary>
public class FollowLinks : MonoBehaviour {

    public string Link;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void OnPress(bool pressed)
    {
        if (pressed)
        {
            Debug.Log(Link);
            Application.OpenURL(Link);
        }            
    }


}
