/// <summary>
/// Lists the selectable panels, with NotSelected meaning no panel is chosen.
/// </summary>
public enum PanelTypes
{
	EqualizerPanel,	
	FXPanel,
	SavedClipsPanel,
	NotSelected
}
