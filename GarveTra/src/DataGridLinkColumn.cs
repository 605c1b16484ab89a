/*
 * A read-only grid column that shows each cell as a real LinkLabel control laid over the grid.
 * Paint creates one label per row the first time that row is painted and later moves, shows and
 * refreshes it; scrolling hides all labels until repainting brings the visible ones back. A click is
 * passed on through LinkClicked, and the clicked link carries a GridLinkData with the row, the
 * column number given at construction and the row's object from the data source.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Collections;
using System.IO;				//For Streams related
namespace GarveTra
{
	/// <summary>
	/// DataGridLinkColumn class used to display URLS
	/// </summary>
	/// 
	public class GridLinkData
	{
		public int Row;
		public int Col;
		public object Value;
		
		public GridLinkData(int intR, int intC, object objV)
		{
			Row = intR; Col = intC; Value = objV;
		}
	}//End of GridLink Data

	public class DataGridLinkColumn : DataGridColumnStyle
	{

		#region Constants
		// Constants
		public const int INT_HEIGHT_MARGIN = 2;
		#endregion
		/// <summary>
		/// One LinkLabel per row number; entries for rows beyond the source's row count are removed
		/// when painting.
		/// </summary>
		private Hashtable m_htLinks;
		private IFormatProvider m_objFormatProvider;
		private int m_intCol;
		private DataGrid m_objScrollGrid;

		/// ReadOnly actually should return true
		public override bool ReadOnly
		{
			get
			{
				return true;
			}
		}

		/// Provide clients with a way of managing format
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
		
		public DataGridLinkColumn()
		{
			m_htLinks = new Hashtable();
			m_intCol = 0;
		}

		public DataGridLinkColumn(int intCol)
		{
			m_htLinks = new Hashtable();
			m_intCol = intCol;
		}

		/// Adds a new LinkLabel with the bounds specified
		private void AddLinkControl(Rectangle rctBounds, int intRow, object objData, string strText)
		{
			LinkLabel linkLabel = new LinkLabel();

			linkLabel.Text = strText;
			linkLabel.Parent = this.DataGridTableStyle.DataGrid;       

			// Even rows take the table style's back color and odd rows its alternating color,
			// matching the grid's row banding.
			if (intRow % 2 == 0) 
				linkLabel.BackColor = this.DataGridTableStyle.BackColor;
			else
				linkLabel.BackColor = this.DataGridTableStyle.AlternatingBackColor;
 
			// The link spans the whole text and carries objData, which LinkClicked listeners read
			// from e.Link.LinkData.
			linkLabel.Links.Add(0, strText.Length, objData);
			linkLabel.Bounds = rctBounds;
			linkLabel.LinkClicked += new LinkLabelLinkClickedEventHandler(OnLinkClicked);
			m_htLinks[intRow] = linkLabel; 
			this.DataGridTableStyle.DataGrid.Controls.Add(linkLabel);
		}

		protected override void Abort(int rowNum) 
		{
			return;
		}

		protected override bool Commit(CurrencyManager dataSource, int rowNum) 
		{
			// Returning false reports that nothing was committed, in line with a column that never
			// edits.
			return false;
		}

		protected override void Edit(CurrencyManager source, int rowNum, 
			Rectangle bounds, bool readOnly, string instantText, bool cellIsVisible) 
		{
			return; 
		}

		// Overloading; first defer to this with no formats
		// value is the CELL __value__
		protected override void Edit(
			CurrencyManager source,
			int rowNum,
			System.Drawing.Rectangle bounds,
			bool readOnly,
			string instantText) 
		{
			base.Edit(source, rowNum, bounds, readOnly, instantText); // defer
		}

		protected override void Edit(
			CurrencyManager source,
			int rowNum,
			System.Drawing.Rectangle bounds,
			bool readOnly) 
		{
			base.Edit(source, rowNum, bounds,readOnly);
		}

		protected override int GetMinimumHeight() 
		{
			// With a FontHeight of 13 this gives rows 15 pixels high.
			return FontHeight + INT_HEIGHT_MARGIN;
		}

		protected override int GetPreferredHeight(Graphics g, object value) 
		{
			return GetMinimumHeight();
		}

		protected override Size GetPreferredSize(Graphics g,object value) 
		{
			return new Size(50, GetMinimumHeight());
		}

		protected override void Paint(
			Graphics g,
			Rectangle bounds,
			CurrencyManager source,
			int rowNum,
			bool alignToRight) 
		{
			// These shorter overloads funnel into the full Paint with fixed white and green
			// brushes.
			Paint(g, bounds, source, rowNum, 
				Brushes.White, Brushes.Green, alignToRight);
		}

		protected override void Paint(
			Graphics g,
			Rectangle bounds,
			CurrencyManager source,
			int rowNum) 
		{
			Paint(g, bounds, source, rowNum, false);
		}

		protected override void Paint(
			Graphics g,
			Rectangle bounds,
			CurrencyManager source,
			int rowNum,
			Brush backBrush,
			Brush foreBrush,
			bool alignToRight) 
		
		{
            
			object objColumnValue = GetColumnValueAtRow(source, rowNum);
			// A null or DBNull value shows NullText instead.
			string strLinkText = (!(objColumnValue != null && objColumnValue != DBNull.Value)
				? NullText : objColumnValue.ToString());

			if (m_htLinks.Count > source.Count)
			{
				ArrayList alStale = new ArrayList();
				foreach (int intKey in m_htLinks.Keys)
					if (intKey >= source.Count)
						alStale.Add(intKey);
				foreach (int intKey in alStale)
				{
					LinkLabel llStale = (LinkLabel) m_htLinks[intKey];
					m_htLinks.Remove(intKey);
					llStale.Dispose();
				}
			}

			// Do we already have this link for this row?  Then reposition it.
			if (m_htLinks.Contains(rowNum)) 
			{
				LinkLabel linkLabel =(LinkLabel) m_htLinks[rowNum];
				if (linkLabel.Bounds != bounds)
					linkLabel.Bounds = bounds;
				if (linkLabel.Text != strLinkText)
				{
					linkLabel.Text = strLinkText;
					linkLabel.Links.Clear();
					linkLabel.Links.Add(0, strLinkText.Length);
				}
				linkLabel.Links[0].LinkData = new GridLinkData(rowNum, m_intCol, source.List[rowNum]);
				linkLabel.Visible = true;
			} 
			else //If new then add it
				AddLinkControl(bounds, rowNum, new GridLinkData(rowNum,m_intCol, source.List[rowNum]), strLinkText);
		}

		// event handlers
		protected override void SetDataGrid(DataGrid value) 
		{
			// called on adding column style to grid table style
			base.SetDataGrid(value);
			HookScroll(value);
		}   

		private void HookScroll(DataGrid value)
		{
			if (m_objScrollGrid == value)
				return;
			if (m_objScrollGrid != null)
				m_objScrollGrid.Scroll -= new EventHandler(DataGrid_Scroll);
			m_objScrollGrid = value;
			if (value != null)
				value.Scroll += new EventHandler(DataGrid_Scroll);
		}

		protected override void SetDataGridInColumn(DataGrid value) 
		{
			// called on changing DataGrid, reconciling two styles/grids           
			base.SetDataGridInColumn(value);
			HookScroll(value);
		}

		private void DataGrid_Scroll(object sender, EventArgs e) 
		{
			// Labels are hidden on scroll because their positions are stale; Paint shows again the
			// ones whose rows are repainted.
			foreach (LinkLabel ll in m_htLinks.Values)
			ll.Visible = false;
		}

		public event LinkLabelLinkClickedEventHandler LinkClicked;

		private void OnLinkClicked(object sender, LinkLabelLinkClickedEventArgs e) 
		{
			// The clicked LinkLabel is passed on as sender, so listeners can tell which row's
			// label was clicked.
			if (LinkClicked != null) 
				LinkClicked(sender,e); //Raise an event
		}
	}//End of DataGridLinkCol class    
}//End of Namespace
