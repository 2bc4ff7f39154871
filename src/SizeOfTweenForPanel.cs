using UnityEngine;

/// <summary>
/// Each press plays the panel's tween the other way and flips panelActive.
/// </summary>
public class SizeOfTweenForPanel : MonoBehaviour
{
    public bool panelActive;

    public void OnPress(bool pressed)
    {
        if (pressed)
        {
            GetComponent<UITweener>().Play(!panelActive);
            panelActive = !panelActive;
        }
    }
}
