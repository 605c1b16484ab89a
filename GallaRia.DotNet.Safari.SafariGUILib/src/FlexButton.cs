/*
 * A flat button made of an image and a caption. Direction places the caption above the image
 * (Top), below it (Down) or on its right (LEFT_TO_RIGHT); Margin is the space kept around the
 * image. While the pointer is over the button it is outlined in ActiveBorderColor, and while it is
 * pressed the image and caption move down and right by one pixel. A disabled button draws its
 * image faded and its caption grey. Click is the control's own Click.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;

namespace GallaRia.DotNet.Safari.SafariGUILib
{
	public class FlexButton : System.Windows.Forms.UserControl
	{
		private string m_strCaption;
		private Image m_imgCaption;
		private Color m_clrActiveBorder;
		private CaptionDirection m_enDirection;
		private int m_intMargin;
		private bool m_blnOnControl;
		private FlexButtonState m_enState;

		public FlexButton()
		{
			this.SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.SupportsTransparentBackColor, true);
			m_strCaption = "";
			m_clrActiveBorder = Color.Black;
			m_enDirection = CaptionDirection.Down;
			m_enState = FlexButtonState.Active;
		}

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

		public Color ActiveBorderColor
		{
			get { return m_clrActiveBorder; }
			set { m_clrActiveBorder = value; this.Invalidate(); }
		}

		public CaptionDirection Direction
		{
			get { return m_enDirection; }
			set { m_enDirection = value; this.Invalidate(); }
		}

		/// <summary>
		/// Pixels kept free around the image.
		/// </summary>
		public new int Margin
		{
			get { return m_intMargin; }
			set { m_intMargin = value; this.Invalidate(); }
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			Graphics grx = e.Graphics;
			Rectangle rctImage = this.ClientRectangle;
			RectangleF rctfText = this.ClientRectangle;
			StringFormat strfrmt = new StringFormat();
			int intText = (m_strCaption == null || m_strCaption.Length == 0) ? 0 : this.Font.Height;
			int intShift = m_enState == FlexButtonState.Pressed ? 1 : 0;

			strfrmt.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.Show;
			strfrmt.Alignment = StringAlignment.Center;
			strfrmt.LineAlignment = StringAlignment.Center;

			// The image takes what the caption leaves, less the margin on every side.
			switch (m_enDirection)
			{
				case CaptionDirection.Top:
					rctfText.Height = intText;
					rctImage = new Rectangle(0, intText, this.ClientSize.Width, this.ClientSize.Height - intText);
					break;
				case CaptionDirection.LEFT_TO_RIGHT:
					int intSide = intText == 0 ? this.ClientSize.Width : Math.Min(this.ClientSize.Height, this.ClientSize.Width);
					rctImage = new Rectangle(0, 0, intSide, this.ClientSize.Height);
					rctfText = new RectangleF(intSide, 0, this.ClientSize.Width - intSide, this.ClientSize.Height);
					strfrmt.Alignment = StringAlignment.Near;
					break;
				default:
					rctfText.Y = this.ClientSize.Height - intText;
					rctfText.Height = intText;
					rctImage = new Rectangle(0, 0, this.ClientSize.Width, this.ClientSize.Height - intText);
					break;
			}
			rctImage.Inflate(-m_intMargin, -m_intMargin);
			rctImage.Offset(intShift, intShift);
			rctfText.Offset(intShift, intShift);

			if (m_imgCaption != null && rctImage.Width > 0 && rctImage.Height > 0)
			{
				if (this.Enabled)
					grx.DrawImage(m_imgCaption, rctImage);
				else
				{
					ColorMatrix cmFade = new ColorMatrix();
					cmFade.Matrix33 = .5f;
					ImageAttributes imgattr = new ImageAttributes();
					imgattr.SetColorMatrix(cmFade);
					grx.DrawImage(m_imgCaption, rctImage, 0, 0, m_imgCaption.Width, m_imgCaption.Height, GraphicsUnit.Pixel, imgattr);
					imgattr.Dispose();
				}
			}

			if (intText > 0)
				using (Brush brs = new SolidBrush(this.Enabled ? this.ForeColor : SystemColors.GrayText))
					grx.DrawString(m_strCaption, this.Font, brs, rctfText, strfrmt);
			strfrmt.Dispose();

			if (m_blnOnControl && this.Enabled)
				using (Pen pen = new Pen(m_clrActiveBorder))
					grx.DrawRectangle(pen, 0, 0, this.ClientSize.Width - 1, this.ClientSize.Height - 1);

			base.OnPaint(e);
		}

		protected override void OnMouseEnter(EventArgs e)
		{
			m_blnOnControl = true;
			this.Invalidate();
			base.OnMouseEnter(e);
		}

		protected override void OnMouseLeave(EventArgs e)
		{
			m_blnOnControl = false;
			m_enState = this.Enabled ? FlexButtonState.Active : FlexButtonState.Inactive;
			this.Invalidate();
			base.OnMouseLeave(e);
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Left)
			{
				m_enState = FlexButtonState.Pressed;
				this.Invalidate();
			}
			base.OnMouseDown(e);
		}

		protected override void OnMouseUp(MouseEventArgs e)
		{
			m_enState = this.Enabled ? FlexButtonState.Active : FlexButtonState.Inactive;
			this.Invalidate();
			base.OnMouseUp(e);
		}

		protected override void OnEnabledChanged(EventArgs e)
		{
			m_enState = this.Enabled ? FlexButtonState.Active : FlexButtonState.Inactive;
			this.Invalidate();
			base.OnEnabledChanged(e);
		}
	}
}
