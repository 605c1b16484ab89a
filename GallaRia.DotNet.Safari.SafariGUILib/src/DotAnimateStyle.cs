namespace GallaRia.DotNet.Safari.SafariGUILib
{
	/// <summary>
	/// Represents the possible behaviors of Paint method of the AnimatedDot control.
	/// </summary>
	public enum DotAnimateStyle
	{
		/// <summary>The dot animates On and Off.</summary>
		OnOff = 0,
		
		/// <summary>The FlexDot animates only to Off and never switches On again.</summary>
		RepeatOff = 2
	}
}
