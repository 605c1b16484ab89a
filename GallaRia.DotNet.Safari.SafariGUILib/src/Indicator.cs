/*
 * A user-drawn status control. OnPaint draws a caption image above the caption strip, at half
 * opacity when the control is disabled. When a dot image is set, the caption image is pushed into
 * the right three quarters and Dots copies of the dot are stacked upward along the left edge. The
 * caption text is shown by a child label pinned to the bottom by OnResize. beginScroll starts a
 * System.Timers.Timer whose handler rotates the caption one character per tick into that label,
 * endScroll stops it, and OnVisibleChanged pauses and resumes the timer while scrolling is on.
 */
namespace GallaRia.DotNet.Safari.SafariGUILib 
{
	using System;
	using System.Threading;
	using System.Timers;
	using System.Drawing;
	using System.Windows.Forms;
	using Timer = System.Threading.Timer;


	#region Class Summary
	/// <summary>
	/// Represents a Windows Control that behaves as an indicate which is user drawable.
	/// </summary> 
	/// <version>
	/// 1.0.0
	/// </version>
	#endregion
	public class Indicator : UserControl
	{
		#region Constants
		/// <summary>
		/// Offset of the dot column and of the caption image's top edge, and the default gap
		/// between stacked dots.
		/// </summary>
		private const int INT_MARGIN				= 2;
		private const int INT_FOOTER_HEIGHT			= 7;
		#endregion

		#region Member variables
		/// <summary>
		/// Working copy of the escaped caption that the timer rotates; m_strOrigCaption keeps the
		/// unrotated text for endScroll.
		/// </summary>
		private string  m_strCaption;
		private string  m_strOrigCaption;
		private Image m_imgCaption;
		private Image m_imgDot;
		private int m_intDots;
		private int m_intDotMargin;
		private Timer m_tmrScroll;
		private bool m_blnScrolling;
		private Label lblFooter;
		/// <summary>
		/// The footer timer's interval; the constructor and ScrollInterval set both.
		/// </summary>
		private long m_lngInterval;
		private System.Timers.Timer m_tmrFooter;
		private char m_chrBackground;
		private Color m_clrChar;
		#endregion

		#region Constructor
		public Indicator()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			// UserPaint with DoubleBuffer lets OnPaint draw without flicker; ResizeRedraw repaints
			// everything on resize, because every image rectangle is derived from the client size.
			this.SetStyle(ControlStyles.UserPaint, true);
			this.SetStyle(ControlStyles.SupportsTransparentBackColor, true);
			this.SetStyle(ControlStyles.DoubleBuffer, true);
			this.SetStyle(ControlStyles.ResizeRedraw, true);

			this.m_strCaption	= "";
			this.m_imgCaption	= null;
			this.m_imgDot		= null;
			this.m_intDots		= 0;
			this.m_intDotMargin = Indicator.INT_MARGIN;
			this.m_blnScrolling = false;

			this.m_lngInterval = 200;
			// A new System.Timers.Timer starts disabled, so nothing scrolls until beginScroll.
			this.m_tmrFooter = new System.Timers.Timer(this.m_lngInterval);
			this.m_tmrFooter.Elapsed += new ElapsedEventHandler(this.Timer_Elapsed);
			// Ticks on the control's own thread: under Mono a label set and DoEvents from the
			// timer's pool thread crash the program (the tick repaints the label alone).
			this.m_tmrFooter.SynchronizingObject = this;

			this.lblFooter.TextAlign = ContentAlignment.MiddleCenter;
			// Replaces the Verdana font set by InitializeComponent with the control's font, then
			// sizes the label to one line of text in that font.
			this.lblFooter.Font = this.Font;
			this.lblFooter.Height = (int)this.CreateGraphics().MeasureString("INDICATOR", this.lblFooter.Font).Height;
		}
		#endregion

		#region Overridden Methods
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if(disposing)
			{
				// Stops ticks before the timer is released.
				this.m_tmrFooter.Enabled = false;
				this.m_tmrFooter.Dispose();

				if(components != null) components.Dispose();
			}
			base.Dispose(disposing);
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint (e);

			Graphics gfx = e.Graphics;
			RectangleF rctCaption = new RectangleF(this.ClientRectangle.X, this.ClientRectangle.Y, this.ClientRectangle.Width, this.ClientRectangle.Height);
			int intX;
			int intY;
			// The measured caption height reserves the bottom strip for the footer text; the
			// caption image and dots are laid out above it.
			SizeF sfCaption = gfx.MeasureString(this.m_strCaption, this.Font);
			StringFormat sfrmtFormatter;
			Brush  brsCaption = null;
			System.Drawing.Imaging.ImageAttributes imgAttributes = new System.Drawing.Imaging.ImageAttributes();
			// A ColorMatrix starts as the identity, so the only change is alpha scaled by 0.5; a
			// disabled control draws its caption image half transparent.
			System.Drawing.Imaging.ColorMatrix cmTint = new System.Drawing.Imaging.ColorMatrix();
			cmTint.Matrix00 = cmTint.Matrix11 = cmTint.Matrix22 = 1;
			cmTint.Matrix33 = .5f;

			imgAttributes.SetColorMatrix(cmTint);

			#region Caption Image Drawing
			if(this.m_imgDot != null)
			{
				// With dots, the image starts at a quarter of the width and spans three quarters:
				// a 100-pixel-wide control gives x 25 and width 75, leaving the left quarter for
				// dots. Its height is the client height minus the caption strip, e.g. 150 - 12 =
				// 138 starting at y 2.
				intX = (int)rctCaption.Width / 4;
				if(this.m_imgCaption != null)
					if(this.Enabled)
						gfx.DrawImage(this.m_imgCaption, new Rectangle(intX, Indicator.INT_MARGIN, intX * 3, (int)(rctCaption.Height - sfCaption.Height)), 0, 0, this.m_imgCaption.Width, this.m_imgCaption.Height, GraphicsUnit.Pixel);
					else
						gfx.DrawImage(this.m_imgCaption, new Rectangle(intX, Indicator.INT_MARGIN, intX * 3, (int)(rctCaption.Height - sfCaption.Height)), 0, 0, this.m_imgCaption.Width, this.m_imgCaption.Height, GraphicsUnit.Pixel, imgAttributes);
			}
			else
				if(this.m_imgCaption != null)
					if(this.Enabled)
						gfx.DrawImage(this.m_imgCaption, new Rectangle(0, Indicator.INT_MARGIN, (int)rctCaption.Width, (int)(rctCaption.Height - sfCaption.Height)), 0, 0, this.m_imgCaption.Width, this.m_imgCaption.Height, GraphicsUnit.Pixel);
					else
						gfx.DrawImage(this.m_imgCaption, new Rectangle(0, Indicator.INT_MARGIN, (int)rctCaption.Width, (int)(rctCaption.Height - sfCaption.Height)), 0, 0, this.m_imgCaption.Width, this.m_imgCaption.Height, GraphicsUnit.Pixel, imgAttributes);
			#endregion

			#region Background Char Drawing
			// A non-zero BackgroundChar (e.g. the number of networks found) is drawn in CharColor
			// over the caption image area, in bold at half the image area's height.
			if(this.m_chrBackground != '\0')
			{
				int intCharHeight = Math.Max(1, (int)((rctCaption.Height - sfCaption.Height) / 2));
				using(Font fntChar = new Font(this.Font.FontFamily, intCharHeight, FontStyle.Bold, GraphicsUnit.Pixel))
				using(Brush brsChar = new SolidBrush(this.m_clrChar))
				using(StringFormat sfrmtChar = new StringFormat())
				{
					sfrmtChar.Alignment = sfrmtChar.LineAlignment = StringAlignment.Center;
					gfx.DrawString(this.m_chrBackground.ToString(), fntChar, brsChar, new RectangleF(0, Indicator.INT_MARGIN, rctCaption.Width, rctCaption.Height - sfCaption.Height), sfrmtChar);
				}
			}
			#endregion

			#region Caption Text Drawing
			brsCaption = null;
			sfrmtFormatter = new StringFormat((StringFormatFlags.FitBlackBox));
			sfrmtFormatter.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.Show;
			sfrmtFormatter.Alignment = StringAlignment.Center;
			
			// rctCaption is moved to the bottom strip of caption-text height; its top is the
			// baseline the dot column grows upward from.
			rctCaption.Y		= this.ClientRectangle.Height - sfCaption.Height;
			rctCaption.Height	= sfCaption.Height;
			rctCaption.X		= this.ClientRectangle.X;
			rctCaption.Width	= this.ClientRectangle.Width;
			#endregion
			
			#region Dots Drawing
			if(this.m_imgDot != null)
			{
				intX		= 0;
				// The first dot sits just above the caption strip and each next one moves up by
				// its height plus DotMargin: with the strip at 138, 8-pixel dots and margin 2,
				// dots land at y 130, 120 and 110. A Dots value of zero or less draws none.
				intY		= (int)rctCaption.Y - this.m_imgDot.Height;
				for(int intCount = 0; intCount < this.m_intDots; intCount ++)
				{
					gfx.DrawImage(this.m_imgDot, new Rectangle(Indicator.INT_MARGIN, intY, this.m_imgDot.Width, this.m_imgDot.Height), 0, 0, this.m_imgDot.Width, this.m_imgDot.Height, GraphicsUnit.Pixel);
					intY -= (this.m_imgDot.Height + this.m_intDotMargin);
				}
			}
			#endregion
			sfrmtFormatter.Dispose();
			imgAttributes.Dispose();
		}
		protected override void OnEnabledChanged(System.EventArgs e)
		{
			base.OnEnabledChanged (e);

			// Repaints so the caption image switches between full and half opacity.
			this.lblFooter.Enabled = this.Enabled;
			this.Invalidate(); // for the caption image...
		}
		protected override void OnVisibleChanged(System.EventArgs e)
		{
			base.OnVisibleChanged (e);

			// Only the timer is paused; m_blnScrolling stays set, so becoming visible again
			// resumes scrolling.
			if(!this.Visible)
			{
				if(this.m_blnScrolling)
					this.m_tmrFooter.Enabled = false;
			}
			else
			{
				if(this.m_blnScrolling)
					this.m_tmrFooter.Enabled = true;
			}
		}
		protected override void OnResize(System.EventArgs e)
		{
			base.OnResize (e);

			// Keeps the label full width and flush with the bottom; its height was fixed in the
			// constructor.
			this.lblFooter.Left = 0;
			this.lblFooter.Width = this.ClientRectangle.Width;
			this.lblFooter.Top = this.ClientRectangle.Height - this.lblFooter.Height;
		}
		#endregion

		#region Overridden Properties
		/// <summary>
		/// Gets or sets the caption of the control.
		/// </summary>
		public string Caption
		{
			get
			{
				return this.m_strCaption;
			}
			set
			{
				// Doubling each & makes the label show a literal ampersand instead of a mnemonic
				// underline. Both copies are reset, so a caption set during scrolling restarts
				// rotation from its first character. The value must not be null, since Replace is
				// called on it.
				this.m_strOrigCaption = this.m_strCaption = value.Replace("&", "&&");
				this.lblFooter.Text = this.m_strCaption;
				// An empty caption hides the label entirely.
				this.lblFooter.Visible = this.m_strCaption != string.Empty;
			}
		}

		/// <summary>
		/// Gets or sets the caption image of the control.
		/// </summary>
		public Image CaptionImage
		{
			get
			{
				return this.m_imgCaption;
			}
			set
			{
				this.m_imgCaption = value;
				this.Invalidate();
			}
		}
		
		/// <summary>
		/// Gets or sets the dot image of the control.
		/// </summary>
		public Image DotImage
		{
			get
			{
				return this.m_imgDot;
			}
			set
			{
				this.m_imgDot = value;
				this.Invalidate();
			}
		}

		/// <summary>
		/// Gets or sets the number of dot images to draw.
		/// </summary>
		public int Dots
		{
			get
			{
				return this.m_intDots;
			}
			set
			{
				this.m_intDots = value;
				this.Invalidate();
			}
		}

		/// <summary>
		/// Gets or sets the dot margin.
		/// </summary>
		public int DotMargin
		{
			get
			{
				return this.m_intDotMargin;
			}
			set
			{
				this.m_intDotMargin = value;
				this.Invalidate();
			}
		}
		#endregion

		#region Custom Properties
		/// <summary>
		/// Gets or sets the character drawn over the caption image; '\0' draws none.
		/// </summary>
		public char BackgroundChar
		{
			get
			{
				return this.m_chrBackground;
			}
			set
			{
				this.m_chrBackground = value;
				this.Invalidate();
			}
		}

		/// <summary>
		/// Gets or sets the colour of the background character.
		/// </summary>
		public Color CharColor
		{
			get
			{
				return this.m_clrChar;
			}
			set
			{
				this.m_clrChar = value;
				this.Invalidate();
			}
		}

		/// <summary>
		/// Gets the caption as last set, not rotated by scrolling.
		/// </summary>
		public string OriginalCaption
		{
			get
			{
				return this.m_strOrigCaption == null ? "" : this.m_strOrigCaption.Replace("&&", "&");
			}
		}

		/// <summary>
		/// Gets a boolean value indicating whether the caption is scrolling or not.
		/// </summary>
		public bool IsScrolling
		{
			get
			{
				// Reflects beginScroll and endScroll only, not a pause caused by hiding the
				// control.
				return this.m_blnScrolling;
			}
		}
		/// <summary>
		/// Gets or sets the scroll interval of the caption.
		/// </summary>
		public long ScrollInterval
		{
			get
			{
				return this.m_lngInterval;
			}
			set
			{
				this.m_lngInterval = value;
				this.m_tmrFooter.Interval = value;
			}
		}
		#endregion

		#region Custom Methods
		private void OnScrollCaption(object state)
		{
			this.lblFooter.Text = this.m_strCaption;
			this.m_strCaption = this.m_strCaption.Substring(1) + this.m_strCaption.Substring(0, 1);
		}

		private void Timer_Elapsed(object sender, ElapsedEventArgs e)
		{
			// Disabling the timer for the tick keeps the next Elapsed from overlapping this one
			// while the label updates and repaints.
			this.m_tmrFooter.Enabled = false;

			this.lblFooter.Text = this.m_strCaption;
			this.lblFooter.Update();
			// Shows the current text, then moves its first character to the end: "Safari" is shown
			// and becomes "afariS" for the next tick. An empty caption has nothing to move.
			if (this.m_strCaption.Length > 0)
				this.m_strCaption = this.m_strCaption.Substring(1) + this.m_strCaption.Substring(0, 1);

			this.m_tmrFooter.Enabled = true;
		}
		/// <summary>
		/// Begins the caption scrolling.
		/// </summary>
		public void beginScroll()
		{
			this.m_tmrFooter.Enabled = true;
			// The flag lets OnVisibleChanged resume the timer after the control is shown again.
			this.m_blnScrolling = true;
		}

		/// <summary>
		/// Ends the caption scrolling and restores the caption.
		/// </summary>
		public void endScroll()
		{
			this.m_tmrFooter.Enabled = false;
			// Resetting the working copy makes a later beginScroll start from the first character
			// again.
			this.m_strCaption	= this.m_strOrigCaption;
			this.m_blnScrolling = false;
		}
		#endregion

		#region Component Designer generated code
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.lblFooter = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// lblFooter
			// 
			this.lblFooter.BackColor = System.Drawing.Color.Transparent;
			this.lblFooter.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.lblFooter.Font = new System.Drawing.Font("Verdana", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblFooter.Location = new System.Drawing.Point(0, 134);
			this.lblFooter.Name = "lblFooter";
			this.lblFooter.Size = new System.Drawing.Size(150, 16);
			this.lblFooter.TabIndex = 1;
			this.lblFooter.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			this.lblFooter.Visible = false;
			// 
			// Indicator
			// 
			this.Controls.Add(this.lblFooter);
			this.Name = "Indicator";
			this.ResumeLayout(false);

		}
		#endregion
	}
}
