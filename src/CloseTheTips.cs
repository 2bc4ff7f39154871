using UnityEngine;

/// <summary>
/// Hides the tip sprite on press, and at start if "NotShow" is 1.
/// </summary>
public class CloseTheTips : MonoBehaviour
{


    // Use this for initialization
    void Start()
    {
        if (PlayerPrefs.GetInt("NotShow")==1)
        {
            OnPress(true);
        }
    }
	
    // Update is called once per frame
    void Update()
    {
	
	}

    public void OnPress(bool pressed)
    {
        if (pressed)
        {
            GetComponent<UISprite>().alpha = 0;
        }
    }
}
