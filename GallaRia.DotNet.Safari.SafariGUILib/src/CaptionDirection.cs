namespace GallaRia.DotNet.Safari.SafariGUILib
{
	/// <summary>
	/// Represents the possible positions of the CollapsiblePanel caption on the form.
	/// </summary>
	public enum CaptionDirection
	{
		/// <summary>The caption will be displayed on the top of the control.</summary>
		Top = 1,		
		/// <summary>The caption will be displayed on the bottom of the control.</summary>
		Down = 0,
		/// <summary>The caption will be displayed on the right of the image.</summary>
		LEFT_TO_RIGHT = 2
	}
}
