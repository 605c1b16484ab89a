namespace GallaRia.DotNet.Safari.SafariGUILib
{
	/// <summary>
	/// Represents the selection behaviors of the FlexListBox control.
	/// </summary>
	public enum FlexListBoxSelMode
	{
		/// <summary>The entire row in which the text resides is highlighted on selecting a FlexListItem.</summary>
		SelectRow,
		
		/// <summary>The text of the selected FlexListItem is only highlighted on selecting a FlexListItem.</summary>
		SelectText
	}
}
