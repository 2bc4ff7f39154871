using UnityEngine;

/// <summary>
/// Rewinds the "PanelBG" tween on press.
/// </summary>
public class BackForPanels : MonoBehaviour
{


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
            GameObject.Find("PanelBG").GetComponent<TweenPosition>().PlayReverse();
        }
    }

}
