namespace GallaRia.DotNet.Safari.SafariGUILib
{
	/// <summary>
	/// Represents the possible shape of a FlexLabel control.
	/// </summary>
	public enum FlexLabelShape
	{
		/// <summary>The FlexLabel is diplayed as a rectangle with a gradient color.</summary>
		Rectangle,
		
		/// <summary>The FlexLabel is displayed as a rectangle with rounded corners and a gradient color.</summary>
		RoundRect,
		
		/// <summary>The top corners of the FlexLabel are rounded.</summary>
		TopRoundRect,
		
		/// <summary>The bottom corners of the FlexLabel are rounded.</summary>
		BottomRoundRect
	}
}
