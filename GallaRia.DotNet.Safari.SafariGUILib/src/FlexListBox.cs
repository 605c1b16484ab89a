/*
 * An owner-drawn list box for FlexListItem entries, drawn like the FlexComboBox list: each row on
 * DefaultBGColor with the item's image (when ImageWidth is above zero) and text, margins around
 * them, and the selected row on DefaultSelColor, as ItemSelectionMode says. With HoverSelect the
 * row under the pointer becomes the selected one as the pointer moves.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace GallaRia.DotNet.Safari.SafariGUILib
{
	public class FlexListBox : System.Windows.Forms.ListBox
	{
		private Color m_clrDefaultBG;
		private Color m_clrDefaultSel;
		private int m_intHMargin;
		private int m_intVMargin;
		private int m_intImageWidth;
		private bool m_blnHoverSelect;
		private FlexListBoxSelMode m_enSelMode;

		public FlexListBox()
		{
			m_clrDefaultBG = SystemColors.Window;
			m_clrDefaultSel = SystemColors.Highlight;
			m_enSelMode = FlexListBoxSelMode.SelectRow;
			this.DrawMode = DrawMode.OwnerDrawVariable;
		}

		#region Properties
		public Color DefaultBGColor
		{
			get { return m_clrDefaultBG; }
			set { m_clrDefaultBG = value; this.Invalidate(); }
		}

		public Color DefaultSelColor
		{
			get { return m_clrDefaultSel; }
			set { m_clrDefaultSel = value; this.Invalidate(); }
		}

		public int HorizontalItemMargin
		{
			get { return m_intHMargin; }
			set { m_intHMargin = value; this.Invalidate(); }
		}

		public int VerticalItemMargin
		{
			get { return m_intVMargin; }
			set { m_intVMargin = value; setItemHeight(); }
		}

		/// <summary>
		/// Width of the column for the items' images; 0 draws no images.
		/// </summary>
		public int ImageWidth
		{
			get { return m_intImageWidth; }
			set { m_intImageWidth = value; this.Invalidate(); }
		}

		public bool HoverSelect
		{
			get { return m_blnHoverSelect; }
			set { m_blnHoverSelect = value; }
		}

		public FlexListBoxSelMode ItemSelectionMode
		{
			get { return m_enSelMode; }
			set { m_enSelMode = value; this.Invalidate(); }
		}
		#endregion

		private void setItemHeight()
		{
			this.ItemHeight = Math.Min(255, this.Font.Height + 2 * m_intVMargin);
			this.Invalidate();
		}

		protected override void OnFontChanged(EventArgs e)
		{
			base.OnFontChanged(e);
			setItemHeight();
		}

		protected override void OnMeasureItem(MeasureItemEventArgs e)
		{
			e.ItemHeight = this.Font.Height + 2 * m_intVMargin;
			base.OnMeasureItem(e);
		}

		protected override void OnDrawItem(DrawItemEventArgs e)
		{
			FlexListItemPainter.drawItem(e, this.Items, this.Font, this.Enabled ? this.ForeColor : SystemColors.GrayText,
				m_clrDefaultBG, m_clrDefaultSel, this.ForeColor, m_intHMargin, m_intImageWidth, m_enSelMode);
			base.OnDrawItem(e);
		}

		protected override void OnMouseMove(MouseEventArgs e)
		{
			int intIndex;

			if (m_blnHoverSelect)
			{
				intIndex = this.IndexFromPoint(e.X, e.Y);
				if (intIndex >= 0 && intIndex != this.SelectedIndex) this.SelectedIndex = intIndex;
			}
			base.OnMouseMove(e);
		}
	}
}
