/*
 * A press shows the equalizer panel's tween, first closing the FX or saved-clips panel if
 * PanelsDriver.ShowedPanel names it. When the equalizer panel is the one shown, the press hides it
 * instead. ShowedPanel is the shared state this class and FXButton read and write.
 */
using UnityEngine;

/// <summary>
/// button that opens equalizer panel.
/// </summary>
public class EQButton : MonoBehaviour
{
    TweenPosition Obj;
    ButtonPressScript SavedClipsBtn;
    ButtonPressScript  FXButton;    

    public EQButton()
    {
    }

    /// <summary>
    /// Obj is copied from PanelsDriver.EqualizerPanel once, so that static must be set before this
    /// Start runs. The other two buttons are found by tag.
    /// </summary>
    void Start()
    {
        Obj = PanelsDriver.EqualizerPanel;
        SavedClipsBtn = GameObject.FindGameObjectWithTag("Saved_button").GetComponent<ButtonPressScript>();
        FXButton = GameObject.FindGameObjectWithTag("FX_button").GetComponent<ButtonPressScript>();
    }

 void OnPress(bool pressed)
    {
        if (pressed)
        {
            Debug.Log( PanelsDriver.ShowedPanel );

            switch (PanelsDriver.ShowedPanel)
            {
                case PanelTypes.NotSelected:
                    ShowPanel();
                    PanelsDriver.ShowedPanel = PanelTypes.EqualizerPanel;
                    break;


                case PanelTypes.FXPanel:
                    HideFXPanel();
                    ShowPanel();
                    PanelsDriver.ShowedPanel = PanelTypes.EqualizerPanel;
                    break;


                case PanelTypes.SavedClipsPanel:
                    HideSavedPanel();

                    ShowPanel();

                    PanelsDriver.ShowedPanel = PanelTypes.EqualizerPanel;
                    break;

                // Reached when ShowedPanel is EqualizerPanel or any unlisted value, so a second
                // press closes the panel and resets the state.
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

    /// <summary>
    /// Closing another panel also sends a press to that panel's button through MyOnPress(true),
    /// besides reversing the panel's tween.
    /// </summary>
    private void HideSavedPanel()
    {
        SavedClipsBtn.MyOnPress(true);
        PanelsDriver.SavedClipsPanel.PlayReverse();
    }

    private void HideFXPanel()
    {
        FXButton.MyOnPress(true);
        PanelsDriver.FXPanel.PlayReverse();
    }
}
