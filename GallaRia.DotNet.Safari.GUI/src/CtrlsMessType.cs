/*
 * Supplies two DataGrid column styles. DataGridFlatTextBoxColumn asks its FormatCellEvent
 * subscribers how to style each cell as it is painted. It then either draws bold text itself, or
 * draws an optional border and hands painting to the base text-box column. DataGridLinkColumn is
 * read-only and, on each paint, places or moves one LinkLabel child control per row over the cell.
 * Scrolling the grid hides all labels until the next paint shows them at their new bounds, and
 * clicks on a label are forwarded through LinkClicked with a GridLinkData that carries the row,
 * the column and the bound list item.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;

namespace GallaRia.DotNet.Safari.GUI
{
	#region FormatCellEvent                                                             
	/// <summary>
	/// Handlers receive a fresh DataGridFlatTextBoxEventArgs for each painted cell and set its
	/// CellFont, PrefixSpace and BorderColor to control how Paint draws that cell.
	/// </summary>
	public delegate void FormatCellDelegate (Object sender, DataGridFlatTextBoxEventArgs e);
	#endregion

	#region DataGridFlatTextBoxColumn
	/// <summary>
	/// An edited DataGridTextBoxColumn
	/// </summary>
	public class DataGridFlatTextBoxColumn: DataGridTextBoxColumn
	{
		#region Data members

		/// <summary>
		/// Column index passed to FormatCellEvent handlers so one handler can tell columns apart;
		/// it is set only in the constructors.
		/// </summary>
		private int		m_intCol;
		public event FormatCellDelegate FormatCellEvent;
		#endregion

		#region Constructors
		public DataGridFlatTextBoxColumn (int intColumn)
		{
			m_intCol = intColumn;
		}

		/// <summary>
		/// Convenience constructor: binds the column to strMapName, sets the header and width, and
		/// colours the editing TextBox rather than the painted cell background.
		/// </summary>
		public DataGridFlatTextBoxColumn (int intColumn, string strMapName, string strHeadText, int intWidth, Color clrBack)
		{
			m_intCol = intColumn;
			MappingName = strMapName;
			HeaderText = strHeadText;
			Width = intWidth;
			TextBox.BackColor = clrBack;
		}
		#endregion

		#region OnPaint
		protected override void Paint ( Graphics g, Rectangle bounds, CurrencyManager source, int rowNum, Brush backBrush, Brush foreBrush, bool alignToRight)
		{
			// The args start with the grid's default font, this row and column, and a prefix space
			// of zero. With no handler attached, these defaults are used.
			DataGridFlatTextBoxEventArgs objFlatEvent = new DataGridFlatTextBoxEventArgs (DataGrid.DefaultFont,rowNum, m_intCol,0);
			if (FormatCellEvent != null)
				FormatCellEvent (this,objFlatEvent);
			// Bold cells are drawn by hand with the handler's font at the cell's top-left corner
			// and skip the base painting, so they get no border and alignToRight is ignored.
			if (objFlatEvent.CellFont.Bold == true)
			{
				g.FillRectangle (backBrush, bounds); 
				// Each unit of PrefixSpace indents by 6 pixels, so a PrefixSpace of 3 moves the
				// bounds 18 pixels right. The width is kept, so the shifted rectangle extends 18
				// pixels past the cell's right edge.
				if (objFlatEvent.PrefixSpace > 0)
					bounds.Offset (objFlatEvent.PrefixSpace * 6,0);
				g.DrawString (GetColumnValueAtRow(source,rowNum).ToString(),objFlatEvent.CellFont,foreBrush,bounds.X,bounds.Y);
			}
			else
			{
				// The background is filled before the offset, so the indent gap keeps the back
				// colour.
				g.FillRectangle(backBrush,bounds); 
				if (objFlatEvent.PrefixSpace > 0)
					bounds.Offset (objFlatEvent.PrefixSpace * 6,0);
				// Color.Empty means no border; any other colour draws a 2-pixel frame around the
				// bounds after they have been shifted.
				if (objFlatEvent.BorderColor != Color.Empty )
				{
					Pen BorderPen = new Pen (objFlatEvent.BorderColor,2f);
					g.DrawRectangle(BorderPen,bounds);
					BorderPen.Dispose();
				}

				// Base painting receives the shifted bounds, so the normal text also starts after
				// the indent.
				base.Paint (g,bounds,source,rowNum,backBrush,foreBrush,alignToRight);
			}
		}
		#endregion
	}
	#endregion

	#region GridLinkData
	/// <summary>
	/// Data attached to a link shown in a grid cell.
	/// </summary>
	public class GridLinkData
	{
		/// <summary>
		/// Row is the grid row, Col the column index given to DataGridLinkColumn, and Value the
		/// item at that row in the bound list.
		/// </summary>
		public int	Row;
		public int	Col;
		public object	Value;

		public GridLinkData (int intR, int intC, object objV)
		{
			Row = intR;
			Col = intC;
			Value = objV;
		}
	}
	#endregion

	#region DataGridLinkColumn
	/// <summary>
	/// Read-only DataGrid column that shows its cells as link labels.
	/// </summary>
	public class DataGridLinkColumn : DataGridColumnStyle 
	{
		/// <summary>
		/// Extra pixels added to the font height for every row of this column.
		/// </summary>
		public	const int	INT_HEIGHT_MARGIN	= 2;
		/// <summary>
		/// Maps a row number to the LinkLabel created for it; entries are only ever added, and a
		/// row's label is reused on every later paint.
		/// </summary>
		private	Hashtable	m_htLinks;
		private	IFormatProvider m_objFormatProvider;
		private	int		m_intCol;

		/// <summary>
		/// Always true. With the empty six-argument Edit and Commit returning false, this column
		/// never shows an editor and never writes values back.
		/// </summary>
		public	override bool	ReadOnly
		{
			get
			{
				return true;
			}
		}

		public IFormatProvider FormatInfo
		{
			get
			{
				return m_objFormatProvider;
			}
			set
			{
				m_objFormatProvider = value;
			}
		}

		public DataGridLinkColumn ()
		{
			m_htLinks = new Hashtable();
			m_intCol = 0;
		}
		public DataGridLinkColumn (int intCol)
		{
			m_htLinks = new Hashtable();
			m_intCol = intCol;
		}

		#region Event LinkClicked
		public event LinkLabelLinkClickedEventHandler	LinkClicked;
		#endregion
		
		#region AddLinkControl
		/// <summary>
		/// Creates the label over the cell and makes its whole text one link whose LinkData is
		/// objData. The label is registered in m_htLinks and added as a child control of the grid
		/// so it draws on top of the cell.
		/// </summary>
		private void AddLinkControl (Rectangle rctBounds, int intRow, object objData, string strText)
		{
			LinkLabel	objLink = new LinkLabel();
			objLink.Text = strText;
			objLink.Parent = this.DataGridTableStyle.DataGrid;

			// Even rows take the table's BackColor and odd rows its AlternatingBackColor, so row 4
			// gets BackColor and row 5 gets the alternating colour.
			objLink.BackColor = intRow % 2 == 0 ?
				this.DataGridTableStyle.BackColor :
				this.DataGridTableStyle.AlternatingBackColor;
			objLink.Links.Add (0, strText.Length, objData);
			objLink.Bounds = rctBounds;
			objLink.LinkClicked += new LinkLabelLinkClickedEventHandler (OnLinkClicked);
			m_htLinks[intRow] = objLink;
			this.DataGridTableStyle.DataGrid.Controls.Add (objLink);
		}
		#endregion

		#region Abort
		protected override void Abort(int rowNum)
		{
		}
		#endregion
		#region Commit
		protected override bool Commit(CurrencyManager dataSource, int rowNum)
		{
			return false;
		}
		#endregion

		#region Edit
		/// <summary>
		/// Empty body: entering a cell shows no edit control.
		/// </summary>
		protected override void Edit (CurrencyManager source, int rowNum, Rectangle bounds, bool readOnly, string instantText, bool cellIsVisible)
		{
		}

		protected override void Edit (CurrencyManager source, int rowNum, Rectangle bounds, bool readOnly, string instantText)
		{
			 base.Edit (source,rowNum,bounds,readOnly, instantText);
		}

		protected override void Edit (CurrencyManager source, int rowNum, Rectangle bounds, bool readOnly)
		{
			base.Edit (source, rowNum, bounds, readOnly);
		}
		#endregion
		#region GetPreferredHeight
		/// <summary>
		/// For example, a FontHeight of 13 gives each row a height of 15 pixels.
		/// </summary>
		protected override int GetMinimumHeight()
		{
			return FontHeight + INT_HEIGHT_MARGIN;
		}

		protected override int GetPreferredHeight(Graphics g, object value)
		{
			return GetMinimumHeight();
		}
		#endregion
		#region GetPreferredSize
		/// <summary>
		/// Fixed preferred width of 50 pixels, whatever the value.
		/// </summary>
		protected override Size GetPreferredSize(Graphics g, object value)
		{
			return new Size (50,GetMinimumHeight());
		}
		#endregion
		#region Paint

		/// <summary>
		/// The four-argument overload calls this one, which calls the seven-argument overload with
		/// white and green brushes.
		/// </summary>
		protected override void Paint (Graphics g, Rectangle bounds,CurrencyManager source, int rowNum, bool alignToRight)
		{
			Paint (g, bounds, source, rowNum, Brushes.White, Brushes.Green, alignToRight);
		}

		protected override void Paint (Graphics g,Rectangle bounds, CurrencyManager source, int rowNum)
		{
			Paint (g,bounds,source, rowNum, false);
		}

		protected override void Paint (Graphics g, Rectangle bounds, CurrencyManager source,
			int rowNum, Brush backBrush, Brush foreBrush,
			bool alignToRight)
		{
			// Null and DBNull values show the column's NullText.
			object objVal = GetColumnValueAtRow (source, rowNum);
			string strText = ((objVal != null) && (objVal != System.DBNull.Value)) ? 
				objVal.ToString() : this.NullText;
			// An existing label is moved and made visible again, and its text and link data are
			// refreshed when the row's value or item has changed. A row painted
			// for the first time gets a new label whose link data records the row, the column and
			// source.List[rowNum].
			if (m_htLinks.Contains(rowNum))
			{
				LinkLabel objLInk = (LinkLabel) m_htLinks[rowNum];
				object objItem = source.List[rowNum];
				GridLinkData objOld = objLInk.Links.Count > 0 ? objLInk.Links[0].LinkData as GridLinkData : null;
				if (objLInk.Text != strText || objOld == null || objOld.Value != objItem)
				{
					objLInk.Text = strText;
					objLInk.Links.Clear();
					objLInk.Links.Add (0, strText.Length, new GridLinkData(rowNum,m_intCol,objItem));
				}
				if (objLInk.Bounds != bounds)
				{
					objLInk.Bounds = bounds;
				}
				objLInk.Visible = true;
			}
			else
				AddLinkControl(bounds, rowNum, new GridLinkData(rowNum,m_intCol,source.List[rowNum]), strText);
			
		}
		#endregion

		#region SetDataGrid
		/// <summary>
		/// Both hooks subscribe to the grid's Scroll event so the labels can be hidden when the
		/// cells move.
		/// </summary>
		protected override void SetDataGrid(
			DataGrid value)
		{
			base.SetDataGrid(value);
			if (value != null)
				value.Scroll += new EventHandler(DataGrid_Scroll);
		}

		protected override void SetDataGridInColumn(
			DataGrid value)
		{
			base.SetDataGridInColumn (value);
			if (value != null)
				value.Scroll += new EventHandler (DataGrid_Scroll);
		}
		#endregion

		#region DataGrid_Scroll
		/// <summary>
		/// Hides every label because its bounds are stale after a scroll. Paint makes a row's label
		/// visible again at the new cell bounds, so rows that scroll out of view stay hidden.
		/// </summary>
		private void DataGrid_Scroll(object sender, EventArgs e)
		{
			foreach (LinkLabel objLink in m_htLinks.Values)
				objLink.Visible = false;
		}
		#endregion

		#region OnLinkClicked
		/// <summary>
		/// Forwards the click with the LinkLabel as sender; e.Link.LinkData holds the GridLinkData
		/// for that row.
		/// </summary>
		private void OnLinkClicked (object sender, LinkLabelLinkClickedEventArgs e)
		{
			if (LinkClicked != null)
				LinkClicked (sender, e);
		}
		#endregion
	}
	#endregion
}
