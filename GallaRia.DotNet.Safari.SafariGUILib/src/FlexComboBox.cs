/*
 * An owner-drawn combo box for FlexListItem entries. Each item is drawn on DefaultBGColor with
 * its image (when ImageWidth is above zero) and its text, HorizontalItemMargin from the left and
 * VerticalItemMargin above and below; the selected item is drawn on DefaultSelColor in
 * ForeSelColor, over the whole row or behind the text only, as ItemSelectionMode says. After the
 * box has painted itself, the frame is drawn in BorderColor and the drop-down button as a gradient
 * from BackGroundColorDropDown to BackGroundColorDropDownTwo with an arrow in IndicatorColor (or
 * the CaptionImage in its place).
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace GallaRia.DotNet.Safari.SafariGUILib
{
	public class FlexComboBox : System.Windows.Forms.ComboBox
	{
		private const int WM_PAINT = 0x000F;

		private Color m_clrDropDown;
		private Color m_clrDropDownTwo;
		private Color m_clrDefaultBG;
		private Color m_clrDefaultSel;
		private Color m_clrForeSel;
		private Color m_clrBorder;
		private Color m_clrIndicator;
		private Image m_imgCaption;
		private int m_intHMargin;
		private int m_intVMargin;
		private int m_intImageWidth;
		private FlexListBoxSelMode m_enSelMode;

		public FlexComboBox()
		{
			m_clrDropDown = SystemColors.Control;
			m_clrDropDownTwo = Color.Empty;
			m_clrDefaultBG = SystemColors.Window;
			m_clrDefaultSel = SystemColors.Highlight;
			m_clrForeSel = SystemColors.HighlightText;
			m_clrBorder = Color.Black;
			m_clrIndicator = Color.Black;
			m_enSelMode = FlexListBoxSelMode.SelectRow;
			this.DrawMode = DrawMode.OwnerDrawVariable;
			this.DropDownStyle = ComboBoxStyle.DropDownList;
		}

		#region Properties
		public Color BackGroundColorDropDown
		{
			get { return m_clrDropDown; }
			set { m_clrDropDown = value; this.Invalidate(); }
		}

		/// <summary>
		/// Second colour of the drop-down button's gradient; Color.Empty fills it plainly.
		/// </summary>
		public Color BackGroundColorDropDownTwo
		{
			get { return m_clrDropDownTwo; }
			set { m_clrDropDownTwo = value; this.Invalidate(); }
		}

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

		public Color ForeSelColor
		{
			get { return m_clrForeSel; }
			set { m_clrForeSel = value; this.Invalidate(); }
		}

		public Color BorderColor
		{
			get { return m_clrBorder; }
			set { m_clrBorder = value; this.Invalidate(); }
		}

		public Color IndicatorColor
		{
			get { return m_clrIndicator; }
			set { m_clrIndicator = value; this.Invalidate(); }
		}

		/// <summary>
		/// Image drawn on the drop-down button instead of the arrow; null draws the arrow.
		/// </summary>
		public Image CaptionImage
		{
			get { return m_imgCaption; }
			set { m_imgCaption = value; this.Invalidate(); }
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

		public FlexListBoxSelMode ItemSelectionMode
		{
			get { return m_enSelMode; }
			set { m_enSelMode = value; this.Invalidate(); }
		}
		#endregion

		private void setItemHeight()
		{
			this.ItemHeight = this.Font.Height + 2 * m_intVMargin;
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
				m_clrDefaultBG, m_clrDefaultSel, m_clrForeSel, m_intHMargin, m_intImageWidth, m_enSelMode);
			base.OnDrawItem(e);
		}

		protected override void WndProc(ref Message m)
		{
			base.WndProc(ref m);

			if (m.Msg == WM_PAINT)
				using (Graphics grx = Graphics.FromHwnd(this.Handle))
					paintFrame(grx);
		}

		/// <summary>
		/// Frame and drop-down button over what the box has drawn.
		/// </summary>
		private void paintFrame(Graphics grx)
		{
			int intButton = SystemInformation.VerticalScrollBarWidth;
			Rectangle rctButton = new Rectangle(this.ClientSize.Width - intButton - 1, 1, intButton, this.ClientSize.Height - 2);

			if (rctButton.Width <= 0 || rctButton.Height <= 0) return;

			if (m_clrDropDownTwo == Color.Empty)
				using (Brush brs = new SolidBrush(m_clrDropDown))
					grx.FillRectangle(brs, rctButton);
			else
				using (Brush brs = new LinearGradientBrush(new Rectangle(rctButton.X, rctButton.Y - 1, rctButton.Width, rctButton.Height + 2), m_clrDropDownTwo, m_clrDropDown, LinearGradientMode.Vertical))
					grx.FillRectangle(brs, rctButton);

			if (m_imgCaption != null)
				grx.DrawImage(m_imgCaption, rctButton);
			else
			{
				int intX = rctButton.X + rctButton.Width / 2;
				int intY = rctButton.Y + rctButton.Height / 2;
				using (Brush brs = new SolidBrush(this.Enabled ? m_clrIndicator : SystemColors.GrayText))
					grx.FillPolygon(brs, new Point[] { new Point(intX - 4, intY - 2), new Point(intX + 4, intY - 2), new Point(intX, intY + 3) });
			}

			using (Pen pen = new Pen(m_clrBorder))
			{
				grx.DrawLine(pen, rctButton.X - 1, 0, rctButton.X - 1, this.ClientSize.Height - 1);
				grx.DrawRectangle(pen, 0, 0, this.ClientSize.Width - 1, this.ClientSize.Height - 1);
			}
		}
	}

	/// <summary>
	/// Draws one FlexListItem row for FlexComboBox and FlexListBox.
	/// </summary>
	internal class FlexListItemPainter
	{
		internal static void drawItem(DrawItemEventArgs e, System.Collections.IList lstItems, Font fnt, Color clrFore,
			Color clrBack, Color clrSel, Color clrForeSel, int intHMargin, int intImageWidth, FlexListBoxSelMode enSelMode)
		{
			Graphics grx = e.Graphics;
			bool blnSelected = (e.State & DrawItemState.Selected) == DrawItemState.Selected;
			object objItem;
			string strText;
			Image imgItem = null;
			int intX;
			SizeF szfText;
			StringFormat strfrmt;

			using (Brush brs = new SolidBrush(blnSelected && enSelMode == FlexListBoxSelMode.SelectRow ? clrSel : clrBack))
				grx.FillRectangle(brs, e.Bounds);

			if (e.Index < 0 || e.Index >= lstItems.Count) return;

			objItem = lstItems[e.Index];
			strText = objItem == null ? "" : objItem.ToString();
			if (objItem is FlexListItem) imgItem = ((FlexListItem)objItem).ItemImage;

			intX = e.Bounds.X + intHMargin;
			if (intImageWidth > 0)
			{
				if (imgItem != null)
				{
					int intHeight = Math.Min(intImageWidth, e.Bounds.Height);
					grx.DrawImage(imgItem, new Rectangle(intX, e.Bounds.Y + (e.Bounds.Height - intHeight) / 2, intImageWidth, intHeight));
				}
				intX += intImageWidth + intHMargin;
			}

			strfrmt = new StringFormat(StringFormatFlags.NoWrap);
			strfrmt.LineAlignment = StringAlignment.Center;
			strfrmt.Trimming = StringTrimming.EllipsisCharacter;

			if (blnSelected && enSelMode == FlexListBoxSelMode.SelectText)
			{
				szfText = grx.MeasureString(strText, fnt);
				using (Brush brs = new SolidBrush(clrSel))
					grx.FillRectangle(brs, intX, e.Bounds.Y + (e.Bounds.Height - szfText.Height) / 2, szfText.Width, szfText.Height);
			}

			using (Brush brs = new SolidBrush(blnSelected ? clrForeSel : clrFore))
				grx.DrawString(strText, fnt, brs, new RectangleF(intX, e.Bounds.Y, e.Bounds.Right - intX, e.Bounds.Height), strfrmt);
			strfrmt.Dispose();
		}
	}
}
