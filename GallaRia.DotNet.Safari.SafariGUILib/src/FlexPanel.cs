/*
 * A panel that paints its background as a vertical gradient, from BackColor at the top to a lighter
 * shade of it at the bottom, inside the outline its PanelShape names (a rectangle, or one with all,
 * the top or the bottom corners rounded), draws DrawImage stretched over the client area when one
 * is set, and outlines the shape in BorderColor. Child controls are laid out as on any Panel.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace GallaRia.DotNet.Safari.SafariGUILib
{
	public class FlexPanel : System.Windows.Forms.Panel
	{
		private const int INT_ROUND_RADIUS = 7;
		private const float FLT_PENWIDTH = 1.0f;

		private Color m_clrBorder;
		private Image m_imgDraw;
		private FlexPanelShape m_enShape;

		public FlexPanel()
		{
			this.SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer | ControlStyles.ResizeRedraw, true);
			m_clrBorder = Color.Black;
			m_enShape = FlexPanelShape.Rect;
		}

		public Color BorderColor
		{
			get { return m_clrBorder; }
			set { m_clrBorder = value; this.Invalidate(); }
		}

		/// <summary>
		/// Image stretched over the client area above the gradient; null draws none.
		/// </summary>
		public Image DrawImage
		{
			get { return m_imgDraw; }
			set { m_imgDraw = value; this.Invalidate(); }
		}

		public FlexPanelShape PanelShape
		{
			get { return m_enShape; }
			set { m_enShape = value; this.Invalidate(); }
		}

		/// <summary>
		/// The outline of rctSource in the given shape; the rounded ones use FuncLib's paths.
		/// </summary>
		internal static GraphicsPath getShapePath(FlexPanelShape enShape, Rectangle rctSource)
		{
			GraphicsPath gpth;

			switch (enShape)
			{
				case FlexPanelShape.RoundRect:
					return FuncLib.getRoundRectPath(rctSource, INT_ROUND_RADIUS);
				case FlexPanelShape.TopRoundRect:
					return FuncLib.getTopRoundRectPath(rctSource, INT_ROUND_RADIUS);
				case FlexPanelShape.BottomRoundRect:
					return FuncLib.getBottomRoundRectPath(rctSource, INT_ROUND_RADIUS);
				default:
					gpth = new GraphicsPath();
					gpth.AddRectangle(new Rectangle(rctSource.X, rctSource.Y, rctSource.Width - 1, rctSource.Height - 1));
					return gpth;
			}
		}

		/// <summary>
		/// Fills the shape with the gradient, draws the image and the border; shared with
		/// CollapsiblePanel.
		/// </summary>
		internal static void paintShape(Graphics grx, Rectangle rct, FlexPanelShape enShape, Color clrBack, Color clrBorder, Image img)
		{
			if (rct.Width <= 0 || rct.Height <= 0) return;

			grx.SmoothingMode = SmoothingMode.AntiAlias;
			using (GraphicsPath gpth = getShapePath(enShape, rct))
			{
				if (clrBack.A > 0)
					using (Brush brsFill = new LinearGradientBrush(new Rectangle(rct.X, rct.Y - 1, rct.Width, rct.Height + 2), clrBack, ControlPaint.LightLight(clrBack), LinearGradientMode.Vertical))
						grx.FillPath(brsFill, gpth);

				if (img != null)
					grx.DrawImage(img, rct);

				using (Pen penBorder = new Pen(clrBorder, FLT_PENWIDTH))
					grx.DrawPath(penBorder, gpth);
			}
		}

		protected override void OnPaintBackground(PaintEventArgs e)
		{
			// Corners outside a rounded shape show the parent's colour.
			if (this.Parent != null)
				using (Brush brs = new SolidBrush(this.Parent.BackColor))
					e.Graphics.FillRectangle(brs, this.ClientRectangle);
			if (this.BackgroundImage != null)
				e.Graphics.DrawImage(this.BackgroundImage, this.ClientRectangle);
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			paintShape(e.Graphics, this.ClientRectangle, m_enShape, this.BackgroundImage == null ? this.BackColor : Color.Transparent, m_clrBorder, m_imgDraw);
			base.OnPaint(e);
		}
	}
}
