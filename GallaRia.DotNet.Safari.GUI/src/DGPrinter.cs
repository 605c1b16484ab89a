/*
 * Prints the rows of a DataTable laid out as the columns of a DataGrid: the grid's first table
 * style gives the columns (mapping name, header text, width), scaled to the printable width of
 * the page. Each call of DrawDataGrid prints one page, the grid caption and the page number at
 * the top, then a header row and as many rows as fit, from RowCount on; it returns true while
 * rows are left for another page. The caller sets PageNumber to 1 and RowCount to 0 before a run.
 */
using System;
using System.Collections;
using System.Data;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;

namespace GallaRia.DotNet.Safari.GUI
{
	public class DGPrinter
	{
		private DataGrid m_dgSource;
		private PrintDocument m_objDoc;
		private DataTable m_dtSource;

		public int PageNumber = 1;
		public int RowCount = 0;

		public DGPrinter(DataGrid dgSource, PrintDocument objDoc, DataTable dtSource)
		{
			m_dgSource = dgSource;
			m_objDoc = objDoc;
			m_dtSource = dtSource;
		}

		public bool DrawDataGrid(Graphics g)
		{
			PageSettings objPage = m_objDoc.DefaultPageSettings;
			Rectangle rctArea = new Rectangle(objPage.Margins.Left, objPage.Margins.Top,
				objPage.Bounds.Width - objPage.Margins.Left - objPage.Margins.Right,
				objPage.Bounds.Height - objPage.Margins.Top - objPage.Margins.Bottom);
			Font fntCell = m_dgSource.Font;
			Font fntHead = new Font(fntCell, FontStyle.Bold);
			int intRowHgt = fntCell.Height + 6;

			// The printed columns: those of the grid's table style that name a column of the table.
			ArrayList arCols = new ArrayList();
			int intTotWidth = 0;
			if (m_dgSource.TableStyles.Count > 0)
				foreach (DataGridColumnStyle objCol in m_dgSource.TableStyles[0].GridColumnStyles)
					if (objCol.Width > 0 && m_dtSource.Columns.Contains(objCol.MappingName))
					{
						arCols.Add(objCol);
						intTotWidth += objCol.Width;
					}
			if (arCols.Count == 0)
				return false;
			float fltScale = (float)rctArea.Width / intTotWidth;

			int intY = rctArea.Top;
			g.DrawString(m_dgSource.CaptionText, fntHead, Brushes.Black, rctArea.Left, intY);
			string strPage = PageNumber.ToString();
			g.DrawString(strPage, fntCell, Brushes.Black, rctArea.Right - g.MeasureString(strPage, fntCell).Width, intY);
			intY += intRowHgt * 2;

			drawRow(g, arCols, fltScale, rctArea.Left, intY, intRowHgt, fntHead, null);
			intY += intRowHgt;
			while (RowCount < m_dtSource.Rows.Count && intY + intRowHgt <= rctArea.Bottom)
			{
				drawRow(g, arCols, fltScale, rctArea.Left, intY, intRowHgt, fntCell, m_dtSource.Rows[RowCount]);
				intY += intRowHgt;
				RowCount++;
			}
			fntHead.Dispose();
			return RowCount < m_dtSource.Rows.Count;
		}

		/// <summary>Draws one row of cells; a null row draws the header texts.</summary>
		private void drawRow(Graphics g, ArrayList arCols, float fltScale, int intX, int intY, int intHgt, Font fnt, DataRow drSource)
		{
			float fltX = intX;
			foreach (DataGridColumnStyle objCol in arCols)
			{
				RectangleF rctCell = new RectangleF(fltX, intY, objCol.Width * fltScale, intHgt);
				string strText = drSource == null ? objCol.HeaderText : drSource[objCol.MappingName].ToString();
				g.DrawRectangle(Pens.Gray, rctCell.X, rctCell.Y, rctCell.Width, rctCell.Height);
				RectangleF rctText = new RectangleF(rctCell.X + 2, rctCell.Y + 3, rctCell.Width - 4, rctCell.Height - 3);
				g.DrawString(strText, fnt, Brushes.Black, rctText, new StringFormat(StringFormatFlags.NoWrap));
				fltX += rctCell.Width;
			}
		}
	}
}
