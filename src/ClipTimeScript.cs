using UnityEngine;

/// <summary>
/// Holds a clip length for other scripts.
/// </summary>
public class ClipTimeScript : MonoBehaviour
{
    public float clipLenghtTime;

    // Use this for initialization
    void Start ()
    {
	
	}
	
	// Update is called once per frame
	void Update ()
    {
	
	}

}
