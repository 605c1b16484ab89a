/*
 * A DataGrid text column that edits some of its cells with a FlexComboBox. When a cell of the column
 * is edited, ComboSelectControl tells whether that row takes the combo (blnCombo true) or the
 * column's text box; for the combo, ComboBoxFill fills the list, the combo is laid over the cell
 * with the current value selected, and picking an item writes its ItemValue into the cell.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using GallaRia.DotNet.Safari.SafariGUILib;

namespace GallaRia.DotNet.Safari.GUI
{
	internal class DataGridComboBoxColumn : DataGridTextBoxColumn
	{
		private int m_intCol;
		private FlexComboBox m_cmbCell = new FlexComboBox();
		private CurrencyManager m_cmSource;
		private int m_intRow = -1;

		public event ComboFillDelegate ComboBoxFill;
		public event ComboControlSelectDelegate ComboSelectControl;

		/// <summary>intColumn is the column index handed to ComboSelectControl.</summary>
		public DataGridComboBoxColumn(int intColumn)
		{
			m_intCol = intColumn;
			m_cmbCell.Visible = false;
			m_cmbCell.DropDownStyle = ComboBoxStyle.DropDownList;
			m_cmbCell.SelectedIndexChanged += new EventHandler(cmbCell_SelectedIndexChanged);
		}

		public FlexComboBox CellComboBox
		{
			get { return m_cmbCell; }
		}

		protected override void Edit(CurrencyManager source, int rowNum, Rectangle bounds, bool readOnly, string instantText, bool cellIsVisible)
		{
			bool blnCombo = false;
			if (ComboSelectControl != null)
				ComboSelectControl(rowNum, m_intCol, out blnCombo, TextBox);
			if (!blnCombo || readOnly || !cellIsVisible)
			{
				m_cmbCell.Visible = false;
				base.Edit(source, rowNum, bounds, readOnly, instantText, cellIsVisible);
				return;
			}

			TextBox.Visible = false;
			if (m_cmbCell.Parent != DataGridTableStyle.DataGrid)
				DataGridTableStyle.DataGrid.Controls.Add(m_cmbCell);

			m_intRow = -1;
			if (ComboBoxFill != null)
				ComboBoxFill(m_cmbCell);
			object objValue = GetColumnValueAtRow(source, rowNum);
			string strValue = objValue == null ? "" : objValue.ToString();
			int intSel = -1;
			for (int i = 0; i < m_cmbCell.Items.Count; i++)
				if (((FlexListItem)m_cmbCell.Items[i]).ItemValue == strValue)
					intSel = i;
			m_cmbCell.SelectedIndex = intSel;

			m_cmSource = source;
			m_intRow = rowNum;
			m_cmbCell.Bounds = bounds;
			m_cmbCell.Visible = true;
			m_cmbCell.BringToFront();
			m_cmbCell.Focus();
		}

		protected override void ConcedeFocus()
		{
			m_cmbCell.Visible = false;
			m_intRow = -1;
			base.ConcedeFocus();
		}

		private void cmbCell_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (m_intRow < 0 || m_cmbCell.SelectedItem == null)
				return;
			SetColumnValueAtRow(m_cmSource, m_intRow, ((FlexListItem)m_cmbCell.SelectedItem).ItemValue);
		}
	}
}
