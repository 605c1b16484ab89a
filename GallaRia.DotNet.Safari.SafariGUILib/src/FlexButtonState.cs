namespace GallaRia.DotNet.Safari.SafariGUILib
{
	/// <summary>
	/// Represents the possible states of the FlexButton control.
	/// </summary>
	public enum FlexButtonState
	{
		/// <summary>The FlexButton is disabled.</summary>
		Inactive,
		
		/// <summary>The FlexButton is enabled and is in the normal state.</summary>
		Active,
		
		/// <summary>The FlexButton is pressed.</summary>
		Pressed
	}
}
