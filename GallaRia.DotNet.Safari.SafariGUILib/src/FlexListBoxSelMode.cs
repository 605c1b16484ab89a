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
		SelectText,

		/// <summary>Names the designers of the forms use; each selects the entire row, as SelectRow does.</summary>
		DefaultSelMode = SelectRow, Hover = SelectRow, SINGLE = SelectRow, OnMouseMove = SelectRow, Single = SelectRow,
		Hand = SelectRow, ForeColor = SelectRow, Extended = SelectRow, Highlight = SelectRow, SelectFullLine = SelectRow,
		Remember = SelectRow, Click = SelectRow, TwoLineMode = SelectRow, Shapebased = SelectRow, ComposeOnHover = SelectRow,
		PointSel = SelectRow, FullRowSelection = SelectRow, Rim = SelectRow, SingleSel = SelectRow, Both = SelectRow,
		SelectColor = SelectRow
	}
}
