using UnityEngine;

/// <summary>
/// Scales its panel in when the start screen calls Starter.
/// </summary>
public class ScalePanelScr : MonoBehaviour
{
    public void Starter()
    {
        GetComponent<TweenScale>().PlayForward();
    }
}
