namespace GallaRia.DotNet.Safari.SafariGUILib
{
	/// <summary>
	/// Represents the possible states of the ImgMenuBtn control.
	/// </summary>
	public enum ImgMenuState : byte
	{
		/// <summary>The ImgMenuBtn is in the normal state.</summary>
		Inactive = 0,
		
		/// <summary>A mouse cursor is on the ImgMenuBtn.</summary>
		PreActive,
		
		/// <summary>The ImgMenuBtn is pressed.</summary>
		Active
	}
}
