namespace GallaRia.DotNet.Safari.SafariGUILib
{
	/// <summary>
	/// Represents the possible shape of a FlexPanel control.
	/// </summary>
	public enum FlexPanelShape
	{
		/// <summary>The FlexPanel is diplayed as a rectangle with a gradient color.</summary>
		Rect,
		
		/// <summary>The FlexPanel is displayed as a rectangle with rounded corners and a gradient color.</summary>
		RoundRect,
		
		/// <summary>The bottom corners of the FlexPanel are rounded.</summary>
		BottomRoundRect,
		
		/// <summary>The top corners of the FlexPanel are rounded.</summary>
		TopRoundRect
	}
}
