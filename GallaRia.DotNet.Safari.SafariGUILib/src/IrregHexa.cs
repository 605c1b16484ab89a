/*
 * A bar gauge drawn entirely in OnPaint. paintControlRegion outlines the path from
 * FuncLib.getIrregHexagonPath, writes the caption at the top and fills an inner rectangle. Inside
 * that rectangle it draws rising bars for CurrentBars minus LeaveBars, or the caption image
 * instead of bars when one is set. setMaxValue derives how many bars fit from the width and
 * BarWidth and clamps CurrentBars and LeaveBars to it; it runs on construction, on resize and when
 * BarWidth changes. A child label placed under the inner rectangle during painting shows the
 * footer, which a System.Timers.Timer started by beginTimer rotates one character per tick.
 */
namespace GallaRia.DotNet.Safari.SafariGUILib 
{
	using System;
	using System.Timers;
	using System.Drawing;
	using System.Drawing.Drawing2D;
	using System.Windows.Forms;
	
	#region Class Summary
	/// <summary>
	/// Represents a Windows Control that behaves as an irregular hexagon.
	/// </summary> 
	/// <version>
	/// 1.0.0
	/// </version>
	#endregion
	public class IrregHexa : UserControl
	{
		#region Constants
		/// <summary>
		/// Inset of the inner rectangle from the control's edges, and the default bar width.
		/// </summary>
		private const int INT_RECT_MARGIN	= 3;
		private const int INT_RADIUS		= 5;
		/// <summary>
		/// Footer space reserved below the inner rectangle, the label's starting height, and the
		/// initial caption height used for the hexagon outline.
		/// </summary>
		private const int INT_FOOTER_HEIGHT	= 7;
		#endregion

		#region Member variables
		/// <summary>
		/// Set only by setMaxValue; CurrentBars may not exceed it.
		/// </summary>
		private int m_intMaxValue;
		private int m_intCurValue;
		private int m_intBarWidth;
		private Color m_clrBorder;
		private Color m_clrBar;
		private Color m_clrFill;
		private Color m_clrFillBar;
		private string m_strCaption;
		private Image m_imgCaption;
		private System.Timers.Timer m_tmrFooter;
		private string m_strFooter;
		private double m_dblInterval;
		private Label m_lblFooter;
		/// <summary>
		/// Number of blank bar slots; painting subtracts it from the drawn bars and shifts the
		/// first bar right by its left half.
		/// </summary>
		private int m_intLeaveBars;
		#endregion

		#region Constructor
		public IrregHexa()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			// default values...
			this.m_intBarWidth	= IrregHexa.INT_RECT_MARGIN;
			// Uses the default size and bar width; it runs again on every resize once the control
			// is laid out.
			this.setMaxValue();
			this.m_intCurValue	= 0;

			this.m_dblInterval	= 200;
			this.m_strFooter	= "";
			this.m_tmrFooter = new System.Timers.Timer(this.m_dblInterval);
			this.m_tmrFooter.Elapsed += new System.Timers.ElapsedEventHandler(this.Timer_Elapsed);
			this.m_tmrFooter.SynchronizingObject = this;

			this.m_lblFooter = new Label();
			this.m_lblFooter.Text		= this.m_strFooter;
			// Alpha 0 gives a fully transparent label background, so the control's painting shows
			// through behind the footer text.
			this.m_lblFooter.BackColor	= Color.FromArgb(0, Color.White);
			this.m_lblFooter.Font		= new Font(this.Font.FontFamily, 6.75f);
			this.m_lblFooter.Height		= IrregHexa.INT_FOOTER_HEIGHT;
			this.m_lblFooter.TextAlign	= ContentAlignment.MiddleCenter;
			this.Controls.Add(this.m_lblFooter);
		
			this.SetStyle(ControlStyles.UserPaint, true);
			this.SetStyle(ControlStyles.SupportsTransparentBackColor, true);
			this.SetStyle(ControlStyles.ResizeRedraw, true);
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
				if(components != null) components.Dispose();

				// Removes the label from the Controls collection before disposing it explicitly.
				this.Controls.Clear();
				this.m_lblFooter.Dispose();

				this.m_tmrFooter.Enabled = false;
				this.m_tmrFooter.Dispose();
			}
			base.Dispose(disposing);
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint (e);

			this.paintControlRegion(e);
		}

		protected override void OnResize(System.EventArgs e)
		{
			base.OnResize (e);

			// A narrower control can hold fewer bars, so this may lower CurrentBars and clear
			// LeaveBars; ResizeRedraw then repaints.
			this.setMaxValue();
		}
		#endregion

		#region Overridden Properties
		/// <summary>
		/// Gets the maximum number of bars this control holds at any point of time.
		/// </summary>
		public int MaximumBars
		{
			get
			{
				return this.m_intMaxValue;
			}
		}

		/// <summary>
		/// Gets or sets the number of blank bars requested.
		/// </summary>
		public int LeaveBars
		{
			get
			{
				return this.m_intLeaveBars;
			}
			set
			{
				// Any value not below CurrentBars resets to 0: with 5 current bars, 3 is kept but
				// 5 becomes 0. Set CurrentBars first. Negative values are stored, but painting
				// treats them as no blank bars.
				if(value >= this.m_intCurValue)
					this.m_intLeaveBars = 0;
				else
					this.m_intLeaveBars = value;

				this.Invalidate();
			}
		}

		/// <summary>
		/// Gets or sets the current number of the bars.
		/// </summary>
		public int CurrentBars
		{
			get
			{
				return this.m_intCurValue;
			}
			set
			{
				// Values above MaximumBars throw; no lower bound is checked.
				if(value > this.m_intMaxValue)	throw new Exception("Invalid value. Must be less than or equal to maximum bars.");
				this.m_intCurValue = value;
				this.Invalidate();
			}
		}

		/// <summary>
		/// Gets or sets the width of the individual bars.
		/// </summary>
		public int BarWidth
		{
			get
			{
				return this.m_intBarWidth;
			}
			set
			{
				// setMaxValue divides by twice this width, so it must be non-zero.
				this.m_intBarWidth = value;
				this.setMaxValue();
				this.Invalidate();
			}
		}
		
		/// <summary>
		/// Gets or sets the border color of the control.
		/// </summary>
		public Color BorderColor
		{
			get
			{
				return this.m_clrBorder;
			}
			set
			{
				this.m_clrBorder = value;
				this.Invalidate();
			}
		}
		
		/// <summary>
		/// Gets or sets the color of the bars.
		/// </summary>
		public Color BarColor
		{
			get
			{
				return this.m_clrBar;
			}
			set
			{
				this.m_clrBar = value;
				this.Invalidate();
			}
		}

		/// <summary>
		/// Gets or sets the fill color of the control.
		/// </summary>
		public Color FillColor
		{
			get
			{
				return this.m_clrFill;
			}
			set
			{
				this.m_clrFill = value;
				this.Invalidate();
			}
		}

		/// <summary>
		/// Gets or sets the fill color of the bars.
		/// </summary>
		public Color BarFillColor
		{
			get
			{
				return this.m_clrFillBar;
			}
			set
			{
				this.m_clrFillBar = value;
				this.Invalidate();
			}
		}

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
				this.m_strCaption = value;
				this.Invalidate();
			}
		}

		/// <summary>
		/// Gets or sets the image to display for the control.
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
		/// Gets or sets the footer text of the control.
		/// </summary>
		public string FooterCaption
		{
			get
			{
				return this.m_strFooter;
			}
			set
			{
				// Ampersands are doubled so the label shows them literally. An empty footer hides
				// the label, and a non-empty one is made visible again during painting. The
				// label's text is written only by Timer_Elapsed, so new footer text appears once
				// scrolling ticks.
				this.m_strFooter = value.Replace("&", "&&");
				if(this.m_strFooter == string.Empty)
					this.m_lblFooter.Visible = false;
				this.Invalidate();
			}
		}

		/// <summary>
		/// Gets or sets the timer interval in milliseconds for footer text scroll.
		/// </summary>
		public double Interval
		{
			get
			{
				return this.m_dblInterval;
			}
			set
			{
				// The footer timer takes its interval from this field when the constructor
				// creates it and whenever it is set here.
				this.m_dblInterval = value;
				this.m_tmrFooter.Interval = value;
			}
		}

		/// <summary>
		/// Gets a boolean value indicating whether the footer
		/// text is scrolling or not.
		/// </summary>
		public bool IsFooterScrolling
		{
			get
			{
				// Reads the timer's state directly, so it turns true and false exactly with
				// beginTimer and endTimer.
				return this.m_tmrFooter.Enabled;
			}
		}
		#endregion

		#region Custom Methods
		private void setMaxValue()
		{
			// Each bar occupies its own width plus an equal gap, so a slot is 2 × BarWidth; one
			// slot is held back. For example, width 100 and BarWidth 3 give 100 / 6 - 1 = 15 bars.
			// CurrentBars and LeaveBars are then clamped to the new limit.
			this.m_intMaxValue = (this.Width / (this.m_intBarWidth * 2)) - 1;

			if(this.m_intCurValue > this.m_intMaxValue)
				this.m_intCurValue = this.m_intMaxValue;

			if(this.m_intLeaveBars > this.m_intCurValue)
				this.m_intLeaveBars = 0;
		}

		private void paintControlRegion(PaintEventArgs e)
		{
			Graphics gfx = e.Graphics;
			GraphicsPath gpPath = null;
			Rectangle rctRegion = new Rectangle(0, 0, this.Width, this.Height);
			Pen pnBorder = new Pen(this.m_clrBorder, 1);
			Pen pnBar = new Pen(this.m_clrBar, this.m_intBarWidth);
			Brush brsFill = new SolidBrush(this.m_clrFill);
			int intMaxBars	= this.m_intCurValue;
			// Starts at INT_FOOTER_HEIGHT only for the outline call, which receives 5; the
			// measured caption height replaces it before the inner layout.
			int intCaptionHeight		= IrregHexa.INT_FOOTER_HEIGHT;
			SizeF sfCaption;
			
			int intLeaveLeft;
			int intLeaveRight;
			
			if(this.m_intLeaveBars > 0)
			{
				intMaxBars -= this.m_intLeaveBars;
				// Blank bars split around the drawn ones, with the odd extra going right: 4 gives
				// 2 and 2, 5 gives 2 and 3. Only the left share moves the first bar.
				if(this.m_intLeaveBars % 2 == 0)
					intLeaveLeft = intLeaveRight = this.m_intLeaveBars / 2;
				else
				{
					intLeaveLeft = intLeaveRight = this.m_intLeaveBars / 2;
					intLeaveRight ++;
				}
			}
			else
				intLeaveLeft = intLeaveRight = 0;

			// for the border...
			gpPath = FuncLib.getIrregHexagonPath(rctRegion, IrregHexa.INT_RADIUS, intCaptionHeight - 2);
			gfx.DrawPath(pnBorder, gpPath);
			gpPath.Dispose();

			// for the caption...
			sfCaption = gfx.MeasureString(this.m_strCaption, this.Font);
			intCaptionHeight = (int)sfCaption.Height;
			// The caption is always drawn in green, 2 pixels in and 1 down from the corner.
			gfx.DrawString(this.m_strCaption, this.Font, Brushes.Green, new RectangleF(rctRegion.X + 2, rctRegion.Y + 1, rctRegion.Width, intCaptionHeight));

			// for the main structure...
			rctRegion.X += IrregHexa.INT_RECT_MARGIN;
			// Inner rectangle layout for a 120×80 control with a 12-pixel caption and a footer: X
			// 3, Y 3 + 10 = 13. Height is 80 - (6 + 11 + 7) = 56 and width is 120 - 7 = 113, so
			// the 1-pixel border stays inside the control.
			rctRegion.Y += IrregHexa.INT_RECT_MARGIN + (intCaptionHeight - 2);

			if(this.m_strFooter.Length > 0)
				rctRegion.Height -= (IrregHexa.INT_RECT_MARGIN * 2 + (intCaptionHeight - 1) + IrregHexa.INT_FOOTER_HEIGHT + 0);
			else
				rctRegion.Height -= (IrregHexa.INT_RECT_MARGIN * 2 + (intCaptionHeight - 1));

			rctRegion.Width -= IrregHexa.INT_RECT_MARGIN + IrregHexa.INT_RECT_MARGIN + 1;
			gfx.FillRectangle(brsFill, rctRegion);
			gfx.DrawRectangle(pnBorder, rctRegion);
			brsFill.Dispose();

			// Places the label just below the inner rectangle at the same width. Its height is
			// measured for the footer wrapped to that width, and it is shown here even if
			// FooterCaption had hidden it.
			if(this.m_strFooter.Length > 0 && !this.DesignMode && this.m_tmrFooter != null && this.m_lblFooter.Location != new Point(rctRegion.Left, rctRegion.Top + rctRegion.Height + 2))
			{
				
				this.m_lblFooter.Top	= rctRegion.Top + rctRegion.Height - 1;
				this.m_lblFooter.Left	= rctRegion.Left;
				this.m_lblFooter.Width	= rctRegion.Width;
				this.m_lblFooter.Height	= (int)gfx.MeasureString(this.m_strFooter, this.m_lblFooter.Font, rctRegion.Width, StringFormat.GenericDefault).Height;
				
				if(!this.m_lblFooter.Visible)
					this.m_lblFooter.Visible = true;
			}
			
			#region Bars code...
			Brush brsBar = new SolidBrush(this.m_clrFillBar);
			if(this.m_imgCaption == null)
			{
				int intBarCount = 1;
				// Bars start one bar width in from the inner left edge and rise from a baseline 2
				// pixels above its bottom. The vertical step is the inner height divided by
				// MaximumBars: 56 / 15 = 3.
				int intBarStartX = rctRegion.X + this.m_intBarWidth;
				int intBarStep = this.m_intMaxValue > 0 ? rctRegion.Height / this.m_intMaxValue : 0;
				int intBarStartY = rctRegion.Y + rctRegion.Height - 2;

				pnBar.Dispose();
				// Bars are outlined with a 1-pixel black pen instead of the bar-colour pen.
				pnBar = new Pen(Color.Black, 1);
				if(intLeaveLeft > 0)
				{
					intBarCount++;
					// Skips the left share of blank bars by moving the start right by that many 2
					// × BarWidth slots.
					intBarStartX += (intLeaveLeft * this.m_intBarWidth * 2);
				}

				for(int intBarLast = intBarCount + intMaxBars; intBarCount < intBarLast; intBarStartX += (this.m_intBarWidth * 2), intBarCount++)
				{
					// The height term reduces to intBarCount × intBarStep, so each bar is one step
					// taller than the one before, forming a staircase; with step 3 the fourth bar
					// is 12 pixels high.
					gfx.FillRectangle(brsBar, intBarStartX, intBarStartY - intBarCount * intBarStep, this.m_intBarWidth, intBarStartY - (intBarStartY - intBarCount * intBarStep));
					gfx.DrawRectangle(pnBar, intBarStartX, intBarStartY - intBarCount * intBarStep, this.m_intBarWidth, intBarStartY - (intBarStartY - intBarCount * intBarStep));
				}
			}
			else
			{
				int intCapY = 10;
				// Makes the image area as wide as it is tall, then takes 10 pixels off its height
				// and centres it. A 113×56 inner rectangle gives capX 57, an image of 56×46,
				// offset by 28 across and 5 down.
				int intCapX = rctRegion.Width - rctRegion.Height;

				rctRegion.Height -= intCapY;
				rctRegion.Width  -= intCapX;
				rctRegion.Offset(intCapX / 2, intCapY / 2);
				gfx.DrawImage(this.m_imgCaption, rctRegion, 0, 0, this.m_imgCaption.Width, this.m_imgCaption.Height, GraphicsUnit.Pixel);
			}
			#endregion
			
			brsBar.Dispose();
			pnBorder.Dispose();
			pnBar.Dispose();
		}

		private void Timer_Elapsed(object sender, ElapsedEventArgs e)
		{
			this.m_lblFooter.Text = this.m_strFooter;
			// Shows the current footer, then rotates it one character: "ABC" is shown and becomes
			// "BCA" for the next tick.
			this.m_strFooter = this.m_strFooter.Substring(1) + this.m_strFooter.Substring(0, 1);
		}
		
		/// <summary>
		/// Begins the scroll of the footer caption.
		/// </summary>
		public void beginTimer()
		{
			this.m_tmrFooter.Enabled = true;
		}

		/// <summary>
		/// Ends the scroll of the footer caption.
		/// </summary>
		public void endTimer()
		{
			// Stops ticking and leaves the footer at its current rotation.
			this.m_tmrFooter.Enabled = false;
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
			// 
			// IrregHexa
			// 
			this.Name = "IrregHexa";
		}
		#endregion
	}
}
