/*
 * A panel with a caption bar that opens and closes it. Collapsed, only the caption bar shows; a
 * click on the bar opens the panel to SemiHeight (SemiExpanded), or to FullHeight when SemiHeight
 * does not fall short of it. While semi-expanded, the drop-down button on the bar opens it to
 * FullHeight (Expanded); a click on the bar elsewhere collapses it again. PerformClick acts as a
 * click on the bar. Every change of PanelState raises PanelStateChanged. The bar shows
 * CaptionImage (or a gradient in BorderColor), the caption text, the Expand or Collapse image and
 * the DropDownOff/DropDownOn image; the body is drawn like a FlexPanel of PanelShape.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace GallaRia.DotNet.Safari.SafariGUILib
{
	public class CollapsiblePanel : System.Windows.Forms.Panel
	{
		private const int INT_CAPTION_HEIGHT = 20;
		private const int INT_BUTTON_SIZE = 16;

		private string m_strCaption;
		private Image m_imgCaption;
		private Image m_imgCollapse;
		private Image m_imgExpand;
		private Image m_imgDropDownOff;
		private Image m_imgDropDownOn;
		private Color m_clrBorder;
		private FlexPanelShape m_enShape;
		private int m_intFullHeight;
		private int m_intSemiHeight;
		private CollapsiblePanelState m_enState;
		private bool m_blnOnDropDown;

		public event EventHandler PanelStateChanged;

		public CollapsiblePanel()
		{
			this.SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer | ControlStyles.ResizeRedraw, true);
			m_strCaption = "";
			m_clrBorder = Color.Black;
			m_enShape = FlexPanelShape.Rect;
			m_enState = CollapsiblePanelState.Collapsed;
			this.Height = INT_CAPTION_HEIGHT;
		}

		#region Properties
		public string Caption
		{
			get { return m_strCaption; }
			set { m_strCaption = value; this.Invalidate(); }
		}

		public Image CaptionImage
		{
			get { return m_imgCaption; }
			set { m_imgCaption = value; this.Invalidate(); }
		}

		/// <summary>
		/// Image of the bar's button while the panel is open.
		/// </summary>
		public Image Collapse
		{
			get { return m_imgCollapse; }
			set { m_imgCollapse = value; this.Invalidate(); }
		}

		/// <summary>
		/// Image of the bar's button while the panel is collapsed.
		/// </summary>
		public Image Expand
		{
			get { return m_imgExpand; }
			set { m_imgExpand = value; this.Invalidate(); }
		}

		public Image DropDownOff
		{
			get { return m_imgDropDownOff; }
			set { m_imgDropDownOff = value; this.Invalidate(); }
		}

		public Image DropDownOn
		{
			get { return m_imgDropDownOn; }
			set { m_imgDropDownOn = value; this.Invalidate(); }
		}

		public Color BorderColor
		{
			get { return m_clrBorder; }
			set { m_clrBorder = value; this.Invalidate(); }
		}

		public FlexPanelShape PanelShape
		{
			get { return m_enShape; }
			set { m_enShape = value; this.Invalidate(); }
		}

		public int FullHeight
		{
			get { return m_intFullHeight; }
			set { m_intFullHeight = value; applyHeight(); }
		}

		public int SemiHeight
		{
			get { return m_intSemiHeight; }
			set { m_intSemiHeight = value; applyHeight(); }
		}

		public CollapsiblePanelState PanelState
		{
			get { return m_enState; }
		}
		#endregion

		#region Methods
		public void CollapsePanel()
		{
			setState(CollapsiblePanelState.Collapsed);
		}

		/// <summary>
		/// Removes every control that has been added to the panel.
		/// </summary>
		public void RemoveControls()
		{
			this.Controls.Clear();
		}

		public void PerformClick()
		{
			if (m_enState == CollapsiblePanelState.Collapsed)
			{
				if (m_intSemiHeight > 0 && m_intSemiHeight < m_intFullHeight)
					setState(CollapsiblePanelState.SemiExpanded);
				else
					setState(CollapsiblePanelState.Expanded);
			}
			else
				setState(CollapsiblePanelState.Collapsed);
		}

		private void setState(CollapsiblePanelState enState)
		{
			if (enState == m_enState) return;
			m_enState = enState;
			applyHeight();
			this.Invalidate();
			if (PanelStateChanged != null) PanelStateChanged(this, EventArgs.Empty);
		}

		private void applyHeight()
		{
			switch (m_enState)
			{
				case CollapsiblePanelState.Collapsed:
					this.Height = INT_CAPTION_HEIGHT;
					break;
				case CollapsiblePanelState.SemiExpanded:
					this.Height = Math.Max(INT_CAPTION_HEIGHT, m_intSemiHeight);
					break;
				default:
					this.Height = Math.Max(INT_CAPTION_HEIGHT, m_intFullHeight);
					break;
			}
		}

		private Rectangle getButtonRect()
		{
			return new Rectangle(this.ClientSize.Width - INT_BUTTON_SIZE - 2, (INT_CAPTION_HEIGHT - INT_BUTTON_SIZE) / 2, INT_BUTTON_SIZE, INT_BUTTON_SIZE);
		}

		private Rectangle getDropDownRect()
		{
			Rectangle rct = getButtonRect();
			rct.X -= INT_BUTTON_SIZE + 2;
			return rct;
		}

		/// <summary>
		/// The drop-down button shows while semi-expanded and some of the panel is still hidden.
		/// </summary>
		private bool hasDropDown()
		{
			return m_enState == CollapsiblePanelState.SemiExpanded && m_intFullHeight > m_intSemiHeight;
		}

		private void drawButton(Graphics grx, Image img, Rectangle rct, bool blnDown)
		{
			if (img != null)
				grx.DrawImage(img, rct);
			else
			{
				int intX = rct.X + rct.Width / 2;
				int intY = rct.Y + rct.Height / 2;
				using (Brush brs = new SolidBrush(this.ForeColor))
					grx.FillPolygon(brs, blnDown
						? new Point[] { new Point(intX - 4, intY - 2), new Point(intX + 4, intY - 2), new Point(intX, intY + 3) }
						: new Point[] { new Point(intX - 4, intY + 2), new Point(intX + 4, intY + 2), new Point(intX, intY - 3) });
			}
		}
		#endregion

		#region Overridden Methods
		protected override void OnPaintBackground(PaintEventArgs e)
		{
			if (this.Parent != null)
				using (Brush brs = new SolidBrush(this.Parent.BackColor))
					e.Graphics.FillRectangle(brs, this.ClientRectangle);
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			Graphics grx = e.Graphics;
			Rectangle rctBar = new Rectangle(0, 0, this.ClientSize.Width, INT_CAPTION_HEIGHT);
			StringFormat strfrmt;

			FlexPanel.paintShape(grx, this.ClientRectangle, m_enShape, this.BackColor, m_clrBorder, null);

			// Caption bar
			if (m_imgCaption != null)
				grx.DrawImage(m_imgCaption, rctBar);
			else if (rctBar.Width > 0)
				using (Brush brs = new LinearGradientBrush(new Rectangle(0, -1, rctBar.Width, rctBar.Height + 2), ControlPaint.Light(m_clrBorder), m_clrBorder, LinearGradientMode.Vertical))
					grx.FillRectangle(brs, rctBar);

			strfrmt = new StringFormat(StringFormatFlags.NoWrap);
			strfrmt.LineAlignment = StringAlignment.Center;
			strfrmt.Trimming = StringTrimming.EllipsisCharacter;
			using (Brush brs = new SolidBrush(m_imgCaption != null ? this.ForeColor : Color.White))
				grx.DrawString(m_strCaption, this.Font, brs, new RectangleF(4, 0, getDropDownRect().X - 4, INT_CAPTION_HEIGHT), strfrmt);
			strfrmt.Dispose();

			drawButton(grx, m_enState == CollapsiblePanelState.Collapsed ? m_imgExpand : m_imgCollapse, getButtonRect(), m_enState == CollapsiblePanelState.Collapsed);
			if (hasDropDown())
				drawButton(grx, m_blnOnDropDown ? m_imgDropDownOn : m_imgDropDownOff, getDropDownRect(), true);

			using (Pen pen = new Pen(m_clrBorder))
				grx.DrawLine(pen, 0, INT_CAPTION_HEIGHT, this.ClientSize.Width, INT_CAPTION_HEIGHT);

			base.OnPaint(e);
		}

		protected override void OnMouseMove(MouseEventArgs e)
		{
			bool blnOn = hasDropDown() && getDropDownRect().Contains(e.X, e.Y);

			if (blnOn != m_blnOnDropDown)
			{
				m_blnOnDropDown = blnOn;
				this.Invalidate(getDropDownRect());
			}
			this.Cursor = e.Y < INT_CAPTION_HEIGHT ? Cursors.Hand : Cursors.Default;
			base.OnMouseMove(e);
		}

		protected override void OnMouseLeave(EventArgs e)
		{
			m_blnOnDropDown = false;
			this.Invalidate();
			base.OnMouseLeave(e);
		}

		protected override void OnMouseUp(MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Left && e.Y >= 0 && e.Y < INT_CAPTION_HEIGHT)
			{
				if (hasDropDown() && getDropDownRect().Contains(e.X, e.Y))
					setState(CollapsiblePanelState.Expanded);
				else
					PerformClick();
			}
			base.OnMouseUp(e);
		}
		#endregion
	}
}
