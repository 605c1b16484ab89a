/*
 * A banner that shows the images of its ImageSource one after the other, each for Interval
 * milliseconds, from BeginAnimation until EndAnimation; each image is stretched over the control.
 * Without images it shows only its background. Click, MouseEnter and MouseLeave are the control's
 * own events.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace GallaRia.DotNet.Safari.SafariGUILib
{
	public class FlexAnimator : System.Windows.Forms.Control
	{
		private ImageList m_imglSource;
		private Timer m_tmrAnimate;
		private int m_intFrame;

		public FlexAnimator()
		{
			this.SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer | ControlStyles.ResizeRedraw, true);
			m_tmrAnimate = new Timer();
			m_tmrAnimate.Interval = 1000;
			m_tmrAnimate.Tick += new EventHandler(tmrAnimate_Tick);
		}

		/// <summary>
		/// The images shown in turn; null shows none.
		/// </summary>
		public ImageList ImageSource
		{
			get { return m_imglSource; }
			set { m_imglSource = value; m_intFrame = 0; this.Invalidate(); }
		}

		/// <summary>
		/// Milliseconds each image stays.
		/// </summary>
		public int Interval
		{
			get { return m_tmrAnimate.Interval; }
			set { m_tmrAnimate.Interval = value; }
		}

		public void BeginAnimation()
		{
			m_tmrAnimate.Enabled = true;
		}

		public void EndAnimation()
		{
			m_tmrAnimate.Enabled = false;
		}

		private void tmrAnimate_Tick(object sender, EventArgs e)
		{
			if (m_imglSource != null && m_imglSource.Images.Count > 0)
			{
				m_intFrame = (m_intFrame + 1) % m_imglSource.Images.Count;
				this.Invalidate();
			}
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			Image img;

			base.OnPaint(e);
			if (m_imglSource != null && m_imglSource.Images.Count > 0)
			{
				img = m_imglSource.Images[m_intFrame % m_imglSource.Images.Count];
				e.Graphics.DrawImage(img, this.ClientRectangle);
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing) m_tmrAnimate.Dispose();
			base.Dispose(disposing);
		}
	}
}
