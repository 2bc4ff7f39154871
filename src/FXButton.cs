/*
 * Mirrors EQButton for the FX panel. A press opens the FX tween after closing the equalizer or
 * saved-clips panel recorded in PanelsDriver.ShowedPanel, or closes the FX panel when it is
 * already shown.
 */
using UnityEngine;

/// <summary>
/// button that opens fx panel.
/// </summary>
public class FXButton : MonoBehaviour
{
    TweenPosition Obj;
    ButtonPressScript SavedPanelButton;
    ButtonPressScript EQButton;

    public FXButton()
    {
    }

    void Start()
    {
        // Obj is taken from PanelsDriver.FXPanel once, so that static must be assigned before this
        // Start runs.
        Obj = PanelsDriver.FXPanel;
        SavedPanelButton = GameObject.FindGameObjectWithTag("Saved_button").GetComponent<ButtonPressScript>();
        EQButton = GameObject.FindGameObjectWithTag("EQ_button").GetComponent<ButtonPressScript>();
    }

    void OnPress(bool pressed)
    {
        if (pressed)
        {
            Debug.Log(PanelsDriver.ShowedPanel);

            switch (PanelsDriver.ShowedPanel)
            {
                case PanelTypes.NotSelected:
                    ShowPanel();
                    PanelsDriver.ShowedPanel = PanelTypes.FXPanel;
                    break;

                case PanelTypes.EqualizerPanel:
                    HideEQPanel();
                    ShowPanel();
                    PanelsDriver.ShowedPanel = PanelTypes.FXPanel;
                    break;

                case PanelTypes.SavedClipsPanel:
                    HideSavedPanel();

                    ShowPanel();

                    PanelsDriver.ShowedPanel = PanelTypes.FXPanel;
                    break;

                // Covers ShowedPanel equal to FXPanel, or any unlisted value: the FX tween
                // reverses and the state returns to NotSelected.
                default:
                    HidePanel();

                    PanelsDriver.ShowedPanel = PanelTypes.NotSelected;
                    break;
            }
        }
    }

    private void ShowPanel()
    {
        Obj.PlayForward();
    }

    private void HidePanel()
    {
        Obj.PlayReverse();
    }

    private void HideSavedPanel()
    {
        SavedPanelButton.MyOnPress(true);
        PanelsDriver.SavedClipsPanel.PlayReverse();
    }

    /// <summary>
    /// The equalizer button is pressed through MyOnPress(true) and its tween reversed, so both EQ
    /// scripts see the change.
    /// </summary>
    private void HideEQPanel()
    {
        EQButton.MyOnPress(true);
        PanelsDriver.EqualizerPanel.PlayReverse();
    }
}
