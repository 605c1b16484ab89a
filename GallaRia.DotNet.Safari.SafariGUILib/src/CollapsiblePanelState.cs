namespace GallaRia.DotNet.Safari.SafariGUILib
{
	/// <summary>
	/// Represents the possible states of the CollapsiblePanel control.
	/// </summary>
	public enum CollapsiblePanelState
	{
		/// <summary>The normal state. Only the caption of the control is visible on the form.</summary>
		Collapsed,
		
		/// <summary>The semiexpanded state. The caption and a portion of the control is displayed on the form.</summary>
		SemiExpanded,
		
		/// <summary>The expanded state. The control is fully opened and all its controls are visible.</summary>
		Expanded
	}
}
