/*
 * A text column whose cells can be restyled one by one at paint time. For every cell, Paint builds
 * a DataGridFlatTextBoxEventArgs with the default font, the row, the column number given at
 * construction and no prefix space. It raises FormatCellEvent so handlers can change those values,
 * then draws from whatever the handlers left. A bold font switches to drawing the text directly;
 * any other font keeps the stock text box painting, shifted by the prefix space and optionally
 * framed.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

using GallaRia.DotNet.Safari.SafariGUILib;
using GarveTra;				//For AppData Class

namespace GarveTra
{
	#region DataGridFlatTextBoxEventArgs class

	/// <summary>
	/// DataGridFlatTextBoxEventArgs
	/// Class used by the format cell event. This class encapsulates the data
	/// passes for format cell event. It gets the font, row, column, space and border color allocated for
	/// prefix. The value passed can be modified in the event handler and this modified value 
	/// will be picked up when the column displays the actual text.
	/// </summary>
	public class DataGridFlatTextBoxEventArgs : EventArgs
	{
		//The member variables
		private Font m_fntCell;
		private int m_intRow;
		private int m_intCol;
		private int m_intSpace;
		/// <summary>
		/// Starts as Color.Empty, which Paint treats as no border.
		/// </summary>
		private Color m_clrBorder;

		#region Properties
		//The properities to read the member variables
		/// <summary>
		/// CellFont
		/// Gets and sets the font for the cell. This font will be used to draw the cell
		/// </summary>
		public Font CellFont
		{
			get
			{ return m_fntCell; }
			set
			{ m_fntCell = value; }
		}

		/// <summary>
		/// Row
		/// Gets and sets thr rows number
		/// </summary>
		public int Row
		{
			get
			{ return m_intRow; }
			set
			{ m_intRow = value; }
		}

		/// <summary>
		/// Col
		/// Gets and sets the column number
		/// </summary>
		public int Col
		{
			// Holds the number the column was constructed with, not a position the grid computes.
			get
			{ return m_intCol; }
			set
			{ m_intCol = value; }
		}

		/// <summary>
		/// PrefixSpace
		/// Gets and sets the nubber of spaces for prefix
		/// </summary>
		public int PrefixSpace
		{	
			// Each unit shifts the cell content 6 pixels right in Paint, so a value of 3 moves it
			// 18 pixels.
			get
			{ return m_intSpace; }
			set
			{ m_intSpace = value; }
		}

		/// <summary>
		/// BorderColor
		/// Gets and sets the border color drawn around the cell when {@link #PrefixSpace PrefixSpace} is
		/// assigned. If PrefixSpace is zero the border will not be drawn
		/// </summary>
		public Color BorderColor
		{
			// Paint draws this border whenever it is not Color.Empty, but only for non-bold fonts
			// and regardless of PrefixSpace.
			get
			{ return m_clrBorder; }
			set
			{ m_clrBorder = value; }
		}
		#endregion

		/// <summary>
		/// Constructor to initialize the object
		/// </summary>
		/// <param name="fntCell">Cell font</param>
		/// <param name="intRow">Row number</param>
		/// <param name="intCol">Column number</param>
		/// <param name="intSpace">Prefix space</param>
		public DataGridFlatTextBoxEventArgs(Font fntCell, int intRow, int intCol, int intSpace)
		{
			m_fntCell = fntCell;
			m_intRow = intRow;
			m_intCol = intCol;
			m_intSpace = intSpace;
			m_clrBorder = Color.Empty;
		}
	}//End of DataGridFlatTextBoxEventArgs class

	#endregion

	#region DataGridFlatTextBoxColumn class

	/// <summary>
	/// DataGridFlatTextBoxColumn
	/// A type of {@link #System.Windows.Forms.DataGridTextBoxColumn DataGridTextBoxColumn} that allows the developer to format a cell.
	/// Use this when the value of a cell is determined by external factors
	/// </summary>
	public class DataGridFlatTextBoxColumn : DataGridTextBoxColumn
	{
		//The member variable
		private int m_intCol;

		//The event handler variable
		private FormatCellDelegate m_evtFormatCell;

		#region Event
		/// <summary>
		/// Event available to developer to format the cell text
		/// </summary>
		public event FormatCellDelegate FormatCellEvent
		{
			add
			{
				// Handlers are kept in a private delegate so Paint can invoke them directly;
				// adding the same handler twice makes it run twice per cell.
				m_evtFormatCell += value;				
			}
			remove
			{
				m_evtFormatCell -= value;
			}
		}
		#endregion

		/// <summary>
		/// Constructor to initial the column number
		/// </summary>
		/// <param name="intColumn"></param>
		public DataGridFlatTextBoxColumn(int intColumn)
		{
			m_intCol = intColumn;
		}

		/// <summary>
		/// Constructor to initiate the column number, mapping name, column header, column size and column background
		/// The background color should be same as the background color of the grid or separate color if the cell
		/// value are to be displayed in different colors based on the value
		/// </summary>
		/// <param name="intColumn">Column number</param>
		/// <param name="strMapName">Column mapping name. The value to be displayed in this column</param>
		/// <param name="strHeadText">Column header</param>
		/// <param name="intWidth">Column size</param>
		/// <param name="clrBack">Back color</param>
		public DataGridFlatTextBoxColumn(int intColumn, string strMapName, string strHeadText, 
			int intWidth, Color clrBack)
		{
			m_intCol = intColumn;
			this.MappingName = strMapName;
			this.HeaderText = strHeadText;
			this.Width = intWidth;
			// This colors the text box shown while a cell is being edited, not the painted cells.
			this.TextBox.BackColor = clrBack;
		}

		#region Paint function
		//Override the Paint function .This is callled for every cells in every cell of the grid
		/// <summary>
		/// Paint
		/// Paints the specific cell
		/// </summary>
		/// <param name="g">Graphics object to use to draw the cell</param>
		/// <param name="bounds">Rectangle for the cell bounds</param>
		/// <param name="source">A DataGridColumnStyle that is bound to data</param>
		/// <param name="rowNum">Row number that contains the cell</param>
		/// <param name="backBrush">Background brush used to paint the cell</param>
		/// <param name="foreBrush">Foreground brush used to paint the cell</param>
		/// <param name="alignToRight">Align the text to the right or left</param>
		protected override void Paint(Graphics g, Rectangle bounds, CurrencyManager source, 
			int rowNum, Brush backBrush, Brush foreBrush, bool alignToRight)
		{
			//Fire the event to the event handler to find out what to do for this cell
			DataGridFlatTextBoxEventArgs e = new DataGridFlatTextBoxEventArgs(Control.DefaultFont, rowNum, m_intCol, 0);
			// Handlers run for every cell painted, in subscription order, and each sees the values
			// the previous one left.
			if (m_evtFormatCell != null)
				m_evtFormatCell(this, e);

			//if the font is bold then draw the cell with only background color of the cell..For heder type text
			if (e.CellFont.Bold)
			{
				// Bold cells bypass the base painter: the background is filled and the value's
				// text is drawn from the cell's top-left corner with no alignment or clipping.
				g.FillRectangle(backBrush, bounds);
				//If as space is send then move the x point in bounds by the number of space specified
				if (e.PrefixSpace > 0)
					bounds.Offset(e.PrefixSpace * 6, 0);
				//Draw the cell wuith the text in the value
				g.DrawString(this.GetColumnValueAtRow(source, rowNum).ToString(), e.CellFont, foreBrush, 
					bounds.X, bounds.Y);
			}
			else	//else if the font is not bold then call the system method to paint the cell
			{
				// The background is filled across the whole cell before the offset, so the gap
				// left by the prefix keeps the cell color.
				g.FillRectangle(backBrush, bounds);
				if (e.PrefixSpace > 0) 
					bounds.Offset(e.PrefixSpace * 6, 0);
				if (e.BorderColor != Color.Empty)	//if prefix is to be drawn then just draw a small rounded rectangle with the specifiec background color
				{
					// The 2-pixel frame is drawn on the already shifted rectangle, so it starts
					// after the prefix gap.
					Pen penBorder = new Pen(e.BorderColor, 2.0f);
					g.DrawRectangle(penBorder, bounds);
					penBorder.Dispose();
				}
				// The base painter receives the shifted bounds, so its text lines up inside the
				// frame.
				base.Paint(g, bounds, source, rowNum, backBrush, foreBrush, alignToRight);
			}
		}
		#endregion
	}//End of DataGridFlatTextBoxColumn class

	#endregion

}//End of Namespace
