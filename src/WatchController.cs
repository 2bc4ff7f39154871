using UnityEngine;

/// <summary>
/// Keys and ControllGO are only inspector data here.
/// </summary>
public class WatchController : MonoBehaviour {
    public string[] Key;
    public GameObject[] ControllGO;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
