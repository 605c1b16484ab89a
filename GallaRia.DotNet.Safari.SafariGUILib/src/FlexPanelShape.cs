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
		TopRoundRect,

		/// <summary>Names the designers of the forms use for the plain rectangle.</summary>
		Rectangle = Rect, Flat = Rect, Plain = Rect,

		/// <summary>Names the designers of the forms use for the rectangle with rounded corners.</summary>
		RoundRectangle = RoundRect, RoundedRect = RoundRect, RoundedBorder = RoundRect, RoundedWindow = RoundRect,
		Curved = RoundRect, InterActiveWithCorner = RoundRect
	}
}
