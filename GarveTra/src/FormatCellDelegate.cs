using System.Windows.Forms;

namespace GarveTra
{
	/// <summary>
	/// Delegate used for formatting cell depending upon the column and the row
	/// being accessed.
	/// </summary>
	public delegate void FormatCellDelegate(object sender, DataGridFlatTextBoxEventArgs e);
}
