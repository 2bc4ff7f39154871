using UnityEngine;

/// <summary>
/// Finds the three slide-in panels for EQButton, FXButton and SavedButton, and starts with none shown.
/// </summary>
public class PanelsDriver : MonoBehaviour
{
    public static TweenPosition EqualizerPanel, FXPanel, SavedClipsPanel;
    public static PanelTypes ShowedPanel;

    void Awake()
    {
        EqualizerPanel = GameObject.Find("EqualizerPanel").GetComponent<TweenPosition>();
        FXPanel = GameObject.Find("FXPanel").GetComponent<TweenPosition>();
        SavedClipsPanel = GameObject.Find("SavedClipsPanel").GetComponent<TweenPosition>();
        ShowedPanel = PanelTypes.NotSelected;
    }
}
