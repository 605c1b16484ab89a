namespace GallaRia.DotNet.Safari.SafariGUILib
{
	/// <summary>
	/// Represents the possible drawing styles of the ImgButton control.
	/// </summary>
	public enum ButtonStyleOptions
	{
		/// <summary>The button stretches its Off/On images, as it always has.</summary>
		Normal
	}
}
