using UnityEngine;

/// <summary>
/// Error label that fades out after being shown at alpha 1.
/// </summary>
public class LAFS_MessageError : MonoBehaviour {


    void Awake()
    {
        GetComponent<UILabel>().alpha = 0;
    }

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        if ( GetComponent<UILabel>().alpha > 0 ) {
            // Lowers alpha by 0.01 per frame, about 100 frames to fade.
            GetComponent<UILabel>().alpha -= 0.01f;
        }
	}
}
