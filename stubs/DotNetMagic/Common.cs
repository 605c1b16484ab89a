/*
 * Stand-in for Crownwood.DotNetMagic (a third-party WinForms library not available here): the
 * Common enums the GUI names, with the values it uses.
 */
namespace Crownwood.DotNetMagic.Common
{
	/// <summary>Direction in which a MenuControl lays out its commands.</summary>
	public enum Direction
	{
		Horizontal
	}

	/// <summary>Drawing style of a MenuControl; the stand-in draws one style.</summary>
	public enum VisualStyle
	{
		Plain
	}
}
