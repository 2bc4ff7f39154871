/*
 * Pressing toggles the saved-clips panel through PanelsDriver's shared tweens and ShowedPanel.
 * When the EQ or FX panel is open, that panel's button gets MyOnPress(true) and its panel slides
 * back before the saved panel slides in. Start finds both buttons by tag, so those tags must be on
 * objects by then.
 */
using UnityEngine;

/// <summary>
/// button that opens saved clips panel; the saved-clips counterpart of EQButton and FXButton.
/// </summary>
public class SavedButton : MonoBehaviour
{
    ButtonPressScript EQButton;
    ButtonPressScript FXButton;

    void Start()
    {
        EQButton = GameObject.FindGameObjectWithTag("EQ_button").GetComponent<ButtonPressScript>();
        FXButton = GameObject.FindGameObjectWithTag("FX_button").GetComponent<ButtonPressScript>();
    }

    void OnPress(bool pressed)
    {
        if (pressed)
        {
            // Both open-panel cases jump into NotSelected, so each ends with the saved panel
            // shown; default is the saved panel already open, which hides it.
            switch (PanelsDriver.ShowedPanel)
            {
                case PanelTypes.EqualizerPanel:
                    EQButton.MyOnPress(true);
                    PanelsDriver.EqualizerPanel.PlayReverse();
                    goto case PanelTypes.NotSelected;

                case PanelTypes.FXPanel:
                    FXButton.MyOnPress(true);
                    PanelsDriver.FXPanel.PlayReverse();
                    goto case PanelTypes.NotSelected;

                case PanelTypes.NotSelected:
                    PanelsDriver.SavedClipsPanel.PlayForward();
                    PanelsDriver.ShowedPanel = PanelTypes.SavedClipsPanel;
                    break;

                default:
                    PanelsDriver.SavedClipsPanel.PlayReverse();
                    PanelsDriver.ShowedPanel = PanelTypes.NotSelected;
                    break;
            }
        }
    }
}
