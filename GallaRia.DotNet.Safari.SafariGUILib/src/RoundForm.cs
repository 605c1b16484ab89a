/*
 * Implements a borderless Windows Forms window that clips itself to a rounded rectangle and draws
 * its own title bar, border and image buttons. Every resize goes from OnResize to setFormRegion,
 * which rebuilds the outer and inner rounded paths, reapplies the window region and moves the
 * buttons and grip through setControlButtons; OnPaint then redraws from those same paths. Presses
 * near an edge, or on the free part of the title bar, are handed to the window as hit-test codes,
 * while the corner grip draws a dashed outline and applies the new size on release. The collapse
 * button toggles between full height and MinimizedHeight and reports each change through
 * WindowStateChanged.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.ComponentModel;
using System.Windows.Forms;

namespace GallaRia.DotNet.Safari.SafariGUILib
{
	/// <summary>
	/// Summary description for RoundForm.
	/// </summary>
	public class RoundForm : System.Windows.Forms.Form
	{
		private const float		FLT_PENWIDTH = 2.0f;
		private const float		FLT_CTRLBUTTON_HEIGHT = 18;
		private const float		FLT_CTRLBUTTON_WIDTH = 18;
		private const float		FLT_CTRLBUTTON_MARGIN = 3;
		private const float		FLT_BAR_HEIGHT = 22;
		private const int		INT_ROUND_RADIUS = 7;
		private const float		FLT_BARTEXT_TOPMARGIN = 2.0f;
		/// <summary>
		/// Lower limits for the corner grip only; the grip clamps to them while dragging, so
		/// through the grip the form never goes below 200 by 100 pixels.
		/// </summary>
		private const int		INT_MINRESIZEWIDTH = 200;
		private const int		INT_MINRESIZEHEIGHT = 100;

		/// <summary>
		/// Width in pixels of the edge band that counts as a resize border in OnMouseDown and
		/// OnMouseMove; the tests are strict, so with 3 only offsets 1 and 2 from an edge fall
		/// inside it.
		/// </summary>
		public const int		INT_RESIZE_SENSITIVITY = 3;

		#region Declaration

		private System.ComponentModel.Container components;
		private System.Windows.Forms.Label lblMin;
		private System.Windows.Forms.Label lblMax;
		private System.Windows.Forms.Label lblClose;
		private System.Windows.Forms.PictureBox pctbxResize;

		private GraphicsPath	m_gpthForm;
		private Color			m_clrBorder;

		private int				m_intMinHeight;
		/// <summary>
		/// Full height saved when collapsing, so the restore branch of lblMax_Click can put it
		/// back.
		/// </summary>
		private int				m_intOrigHeight;
		private bool			m_blnDrag;
		/// <summary>
		/// True while the form is collapsed to the title bar; setFormRegion reads it to choose the
		/// shape's height and the collapse button reads it to pick its image pair.
		/// </summary>
		private bool			m_blnMin;

		private Point			m_ptOrigin;

		private Image			m_imgBar;
		private Image			m_imgMinOff;
		private Image			m_imgMinOn;
		private Image			m_imgMaxOff1;
		private Image			m_imgMaxOn1;
		private Image			m_imgMaxOff2;
		private Image			m_imgMaxOn2;
		private Image			m_imgCloseOff;
		private Image			m_imgCloseOn;

		/// <summary>
		/// Images currently shown by the three buttons; the Off property setters seed them and the
		/// hover handlers swap them between the Off and On images.
		/// </summary>
		private Image			m_imgMin;
		private Image			m_imgMax;
		private Image			m_imgClose;
		
		private RectangleF		m_rctfBar;

		private bool			m_blnResize;
		
		private Rectangle		m_rctResize;
		private int				m_intLastWidth;
		private int				m_intLastHeight;

		/// <summary>
		/// Size chosen by the latest grip drag, applied to the form on release; m_intLastWidth and
		/// m_intLastHeight keep the previous outline so it can be erased.
		/// </summary>
		private int				m_intWidth;
		private int				m_intHeight;

		private MouseButtons	m_enButton;

		private Font			m_fntCaption;

		private bool			m_blnAllowResize;
		private bool			m_blnShowResizeBorder;

		private GraphicsPath	m_gpthInner;
		private Color			m_clrFillBorder;

		private Image			m_imgBottom;

		private RoundFormState	m_enState;
		private bool			m_blnDlgWithoutClose;
	
		#endregion

		#region Properties

		public bool DialogWithoutClose
		{
			get { return m_blnDlgWithoutClose; }
			set { m_blnDlgWithoutClose = value; }
		}

		public RoundFormState StateOfForm
		{
			get { return m_enState; }
		}

		#region Docking

		[Browsable(false)]
		public Image BottomImage
		{
			get { return m_imgBottom; }
			set { m_imgBottom = value; }
		}

		public Color BorderFillColor
		{
			get { return m_clrFillBorder; }
			set { m_clrFillBorder = value; }
		}
		
		#endregion

		#region Resizable

		public bool ShowResizeBorder
		{
			get { return m_blnShowResizeBorder; }
			// Turning the border on requires AllowResize and otherwise throws
			// ApplicationException; the 3-pixel dock padding on the left, right and bottom matches
			// the inset of the inner path, so docked children leave the border strip visible.
			set
			{
				if (value)
					if (m_blnAllowResize)
					{
						m_blnShowResizeBorder = value;
						this.DockPadding.Left = this.DockPadding.Right = this.DockPadding.Bottom = 3;
						setFormRegion();
					}
					else throw new ApplicationException("Invalid value. Allow resize must be true.");
				else if (!value)
				{
					m_blnShowResizeBorder = false;
					this.DockPadding.Left = this.DockPadding.Right = this.DockPadding.Bottom = 0;
					setFormRegion();
				}
			}
		}

		public bool AllowResize
		{
			get { return m_blnAllowResize; }
			set { m_blnAllowResize = value; }
		}

		#endregion

		public Image ImageTitleBar
		{
			get { return m_imgBar; }
			set { m_imgBar = value; }
		}

		public Font CaptionFont
		{
			get { return m_fntCaption; }
			set { m_fntCaption = value; }
		}
		
		public Image ImageMinimizeButtonOff
		{
			get { return m_imgMinOff; }
			set { m_imgMinOff = m_imgMin = value; }
		}
		
		public Image ImageMinimizeButtonOn
		{
			get { return m_imgMinOn; }
			set { m_imgMinOn = value; }
		}

		public Image ImageMaximizeButtonOff
		{
			get { return m_imgMaxOff1; }
			set { m_imgMaxOff1 = m_imgMax = value; }
		}

		public Image ImageMaximizeButtonOn
		{
			get { return m_imgMaxOn1; }
			set { m_imgMaxOn1 = value; }
		}

		public Image ImageMaximizeButtonOffMinimized
		{
			get { return m_imgMaxOff2; }
			set { m_imgMaxOff2 = value; }
		}

		public Image ImageMaximizeButtonOnMinimized
		{
			get { return m_imgMaxOn2; }
			set { m_imgMaxOn2 = value; }
		}

		public Image ImageCloseButtonOff
		{
			get { return m_imgCloseOff; }
			set { m_imgCloseOff = m_imgClose = value; }
		}
		
		public Image ImageCloseButtonOn
		{
			get { return m_imgCloseOn; }
			set { m_imgCloseOn = value; }
		}

		public int MinimizedHeight
		{
			get { return m_intMinHeight; }
			set { m_intMinHeight = value; }
		}

		public Color BorderColor
		{
			get { return m_clrBorder; }
			set { m_clrBorder = value; }
		}

		public Image ImageResize
		{
			// The grip is shown only while it has an image, so assigning null hides it.
			get { return pctbxResize.Image; }
			set
			{
				pctbxResize.Image = value;
				if (pctbxResize.Image == null) pctbxResize.Visible = false;
				else pctbxResize.Visible = true;
			}
		}

		public MouseButtons LastMouseButton
		{
			get { return m_enButton; }
		}

		#endregion

		#region Events

		public event RoundFormStateChangedHandler WindowStateChanged;

		/// <summary>
		/// Set the shape of the form
		/// </summary>
		private void setFormRegion()
		{
			// Outer and inner rectangles differ by a 3-pixel inset on each side; for a 300 by 200
			// form that is not an MDI container, outer is (0,0,300,200) and inner is
			// (3,3,294,194), and when collapsed with MinimizedHeight 24 both heights become 24 and
			// 18.
			Graphics	grxForm = this.CreateGraphics();
			Pen			penBorder;
			Rectangle	rctOuter;
			Rectangle	rctInner;
			Region		regInner = null;
			Brush		brushFill = null;

			if (!m_blnMin)
				if (this.IsMdiContainer)
				{
					rctOuter = new Rectangle(SystemInformation.FixedFrameBorderSize.Width - 2,
						SystemInformation.FixedFrameBorderSize.Height - 2,
						this.Width - SystemInformation.FixedFrameBorderSize.Width + 2,
						this.Height - SystemInformation.FixedFrameBorderSize.Height + 1);

					rctInner = new Rectangle(SystemInformation.FixedFrameBorderSize.Width - 2 + 3,
						SystemInformation.FixedFrameBorderSize.Height - 2 + 3,
						this.Width - SystemInformation.FixedFrameBorderSize.Width + 2 - 6,
						this.Height - SystemInformation.FixedFrameBorderSize.Height + 1 - 6);
				}
				else
				{
					rctOuter = new Rectangle(this.ClientRectangle.Left,
							this.ClientRectangle.Top,
							this.Width,
							this.Height);

					rctInner = new Rectangle(this.ClientRectangle.Left + 3,
									this.ClientRectangle.Top + 3,
									this.Width - 6,
									this.Height - 6);
				}
			else
			{
				rctOuter = new Rectangle(this.ClientRectangle.Left,
										this.ClientRectangle.Top,
										this.Width,
										m_intMinHeight);

				rctInner = new Rectangle(this.ClientRectangle.Left + 3,
										this.ClientRectangle.Top + 3,
										this.Width - 6,
										m_intMinHeight - 6);
			}

			if (m_gpthForm != null) m_gpthForm.Dispose();
			if (m_gpthInner != null) m_gpthInner.Dispose();
			m_gpthForm = FuncLib.getRoundRectPath(rctOuter, INT_ROUND_RADIUS);
			m_gpthInner = FuncLib.getRoundRectPath(rctInner, INT_ROUND_RADIUS);
			
			// Setting Region clips the window itself to the rounded outer path, so the square
			// corners outside it are not part of the form.
			Region regOld = this.Region;
			this.Region	= new Region(m_gpthForm);
			if (regOld != null) regOld.Dispose();

			// Drawing through CreateGraphics is immediate only; paintFormRegion repeats the same
			// border and fill on every paint so they survive redraws.
			penBorder = new Pen(m_clrBorder, FLT_PENWIDTH);
			grxForm.DrawPath(penBorder, m_gpthForm);
			penBorder.Dispose();

			// Show the resize border?
			if (m_blnAllowResize && m_blnShowResizeBorder)
			{
				regInner = new Region(m_gpthInner);

				// Create the border area
				regInner.Xor(m_gpthForm);

				// An unset BorderFillColor, Color.Empty, falls back to the border color.
				if (m_clrFillBorder == Color.Empty)
					brushFill = new SolidBrush(m_clrBorder);
				else
					brushFill = new SolidBrush(m_clrFillBorder);

				grxForm.FillRegion(brushFill, regInner);
				brushFill.Dispose();
				regInner.Dispose();
			}
			grxForm.Dispose();

			// Buttons are placed after the shape is rebuilt, so a width change also moves them to
			// the new right edge.
			setControlButtons();
		}

		/// <summary>
		///  Set up the title bar's buttons
		/// </summary>
		private void setControlButtons()
		{
			float	fltCloseX;
			float	fltMaxX;
			float	fltMinX;
			// Each button takes its width plus a margin, 21 pixels; on a 300-pixel-wide form close
			// sits at x 279, collapse at 258 and minimise at 237, all 2 pixels from the top.
			float	fltWidth = FLT_CTRLBUTTON_WIDTH + FLT_CTRLBUTTON_MARGIN;

			fltCloseX = this.Width - fltWidth;
			fltMaxX = fltCloseX - fltWidth;
			fltMinX = fltMaxX - fltWidth;
			
			lblMin.Height = lblMax.Height = lblClose.Height = Convert.ToInt32(FLT_CTRLBUTTON_HEIGHT);
			lblMin.Width = lblMax.Width = lblClose.Width = Convert.ToInt32(FLT_CTRLBUTTON_WIDTH);
			lblMin.Top = lblMax.Top = lblClose.Top = 2;
			lblMin.Left = Convert.ToInt32(fltMinX);
			lblMax.Left = Convert.ToInt32(fltMaxX);
			lblClose.Left = Convert.ToInt32(fltCloseX);

			// Resize control is placed in the bottom right corner
			pctbxResize.Left = this.Width - pctbxResize.Width;
			// The grip is kept flush with the bottom right corner; a 20 by 20 grip on a 300 by 200
			// form sits at (280,180).
			pctbxResize.Top = this.Height - pctbxResize.Height;
		}

		/// <summary>
		/// Paint-time counterpart of setFormRegion: fills the resize ring if shown, draws the title
		/// bar image, icon and caption, the optional bottom image, a separator line and the rounded
		/// border.
		/// </summary>
		private void paintFormRegion(PaintEventArgs e)
		{
			Graphics	grx = e.Graphics;
			Pen			penBorder, pen;
			Brush		brush;
			Image		imgBar;
			Rectangle	rct;
			GraphicsUnit gunit;
			SizeF		szf;
			Brush		brushFill;

			Region		regFill = null;

			brushFill = null;

			// Anti-aliased drawing
			grx.SmoothingMode = SmoothingMode.AntiAlias;
			gunit = GraphicsUnit.Pixel;


			// Background
			if (m_blnAllowResize && m_blnShowResizeBorder)
			{
				regFill = new Region(m_gpthInner);

				// Create the border area
				regFill.Xor(m_gpthForm);

				if (m_clrFillBorder == Color.Empty)
					brushFill = new SolidBrush(m_clrBorder);
				else
					brushFill = new SolidBrush(m_clrFillBorder);

				grx.FillRegion(brushFill, regFill);
				brushFill.Dispose();
				regFill.Dispose();
			}

			// Title bar
			if (m_imgBar != null)
			{
				imgBar = m_imgBar;
				// The bar image is stretched from its full pixel bounds into m_rctfBar, whose
				// width OnResize keeps equal to the form's width.
				grx.DrawImage(imgBar, m_rctfBar, imgBar.GetBounds(ref gunit), GraphicsUnit.Pixel);

				// Icon
				if (this.Icon != null) grx.DrawIcon(this.Icon, new Rectangle(2, 2, Convert.ToInt32(FLT_CTRLBUTTON_WIDTH), Convert.ToInt32(FLT_CTRLBUTTON_HEIGHT)));

				// Caption
				brush = new SolidBrush(this.ForeColor);
				grx.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;
				// The caption box starts at x 20, right of the 18-pixel icon, and is as wide as
				// the measured text and 20 pixels high, with the text centred in it and ellipsis
				// trimming.
				szf = grx.MeasureString(this.Text, m_fntCaption);
				StringFormat strfrmt = new StringFormat(StringFormatFlags.FitBlackBox);
				strfrmt.Trimming = StringTrimming.EllipsisCharacter;
				strfrmt.Alignment = StringAlignment.Center;
				strfrmt.LineAlignment = StringAlignment.Center;
				grx.DrawString(this.Text, this.m_fntCaption, brush, new RectangleF(20f, FLT_BARTEXT_TOPMARGIN, szf.Width, 20f), strfrmt); 
				strfrmt.Dispose();
				grx.TextRenderingHint = System.Drawing.Text.TextRenderingHint.SystemDefault;
				brush.Dispose();
			}

			// Bottom Image
			if (m_imgBottom != null)
			{
				// The bottom image is drawn at its own size, aligned to the form's left and bottom
				// edges, not stretched.
				rct = new Rectangle(0, this.Height - m_imgBottom.Height, m_imgBottom.Width, m_imgBottom.Height);
				grx.DrawImage(m_imgBottom, rct, 0, 0, m_imgBottom.Width, m_imgBottom.Height, GraphicsUnit.Pixel);
			}

			pen = new Pen(m_clrBorder, 1);
			// Separator drawn across the full width at the title bar height of 22 pixels.
			grx.DrawLine(pen, 0, Convert.ToInt32(FLT_BAR_HEIGHT), this.Width, Convert.ToInt32(FLT_BAR_HEIGHT));
			pen.Dispose();

			// Border
			penBorder = new Pen(m_clrBorder, FLT_PENWIDTH);
			grx.DrawPath(penBorder, m_gpthForm);
			penBorder.Dispose();
		}

		/// <summary>
		/// Each branch runs only when the requested state differs from the stored one. Normal
		/// expands a collapsed form through the collapse button's handler, or else restores the
		/// window; Minimized runs the minimise button's handler and SemiMinimized the collapse
		/// button's, each of which raises WindowStateChanged.
		/// </summary>
		public void setFormState(RoundFormState enState)
		{
			if (enState == RoundFormState.Normal && m_enState != RoundFormState.Normal)
			{
				if (m_blnMin) lblMax_Click(this.lblMax, EventArgs.Empty);
				else this.WindowState = FormWindowState.Normal;
			}
			else if (enState == RoundFormState.Minimized && m_enState != RoundFormState.Minimized)
				lblMin_Click(this.lblMin, EventArgs.Empty);
			else if (enState == RoundFormState.SemiMinimized && m_enState != RoundFormState.SemiMinimized)
				lblMax_Click(this.lblMax, EventArgs.Empty);
		}

		public RoundForm()
		{
			// The title bar is FLT_BAR_HEIGHT high and OnResize keeps its width; the caption font
			// starts as the form's font, and a collapsed form keeps the title bar and its border.
			m_rctfBar = new RectangleF(0, 0, 0, FLT_BAR_HEIGHT);
			m_fntCaption = this.Font;
			m_intMinHeight = Convert.ToInt32(FLT_BAR_HEIGHT) + 2;

			// Required for Windows Form Designer support
			InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
					components.Dispose();
			}
			// The outer path is released here together with the designer components before the
			// base form is disposed.
			m_gpthForm.Dispose();
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.lblMin = new System.Windows.Forms.Label();
			this.lblMax = new System.Windows.Forms.Label();
			this.lblClose = new System.Windows.Forms.Label();
			this.pctbxResize = new System.Windows.Forms.PictureBox();
			this.SuspendLayout();
			// 
			// lblMin
			// 
			this.lblMin.BackColor = System.Drawing.Color.Transparent;
			this.lblMin.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.lblMin.Location = new System.Drawing.Point(16, 24);
			this.lblMin.Name = "lblMin";
			this.lblMin.Size = new System.Drawing.Size(40, 32);
			this.lblMin.TabIndex = 0;
			this.lblMin.Click += new System.EventHandler(this.lblMin_Click);
			this.lblMin.MouseDown += new System.Windows.Forms.MouseEventHandler(this.lblCtrl_OnMouseDown);
			this.lblMin.MouseUp += new System.Windows.Forms.MouseEventHandler(this.lblCtrl_OnMouseUp);
			this.lblMin.Paint += new System.Windows.Forms.PaintEventHandler(this.lblMin_OnPaint);
			this.lblMin.MouseEnter += new System.EventHandler(this.lblMin_OnMouseEnter);
			this.lblMin.MouseLeave += new System.EventHandler(this.lblMin_OnMouseLeave);
			// 
			// lblMax
			// 
			this.lblMax.BackColor = System.Drawing.Color.Transparent;
			this.lblMax.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.lblMax.Location = new System.Drawing.Point(64, 24);
			this.lblMax.Name = "lblMax";
			this.lblMax.Size = new System.Drawing.Size(40, 32);
			this.lblMax.TabIndex = 1;
			this.lblMax.Click += new System.EventHandler(this.lblMax_Click);
			this.lblMax.MouseDown += new System.Windows.Forms.MouseEventHandler(this.lblCtrl_OnMouseDown);
			this.lblMax.MouseUp += new System.Windows.Forms.MouseEventHandler(this.lblCtrl_OnMouseUp);
			this.lblMax.Paint += new System.Windows.Forms.PaintEventHandler(this.lblMax_OnPaint);
			this.lblMax.MouseEnter += new System.EventHandler(this.lblMax_OnMouseEnter);
			this.lblMax.MouseLeave += new System.EventHandler(this.lblMax_OnMouseLeave);
			// 
			// lblClose
			// 
			this.lblClose.BackColor = System.Drawing.Color.Transparent;
			this.lblClose.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.lblClose.Location = new System.Drawing.Point(112, 24);
			this.lblClose.Name = "lblClose";
			this.lblClose.Size = new System.Drawing.Size(40, 32);
			this.lblClose.TabIndex = 2;
			this.lblClose.Click += new System.EventHandler(this.lblClose_OnClick);
			this.lblClose.MouseDown += new System.Windows.Forms.MouseEventHandler(this.lblCtrl_OnMouseDown);
			this.lblClose.MouseUp += new System.Windows.Forms.MouseEventHandler(this.lblCtrl_OnMouseUp);
			this.lblClose.Paint += new System.Windows.Forms.PaintEventHandler(this.lblClose_OnPaint);
			this.lblClose.MouseEnter += new System.EventHandler(this.lblClose_OnMouseEnter);
			this.lblClose.MouseLeave += new System.EventHandler(this.lblClose_OnMouseLeave);
			// 
			// pctbxResize
			// 
			this.pctbxResize.Name = "pctbxResize";
			this.pctbxResize.Size = new System.Drawing.Size(20, 20);
			this.pctbxResize.Location = new System.Drawing.Point(272, 253);
			this.pctbxResize.SizeMode = PictureBoxSizeMode.StretchImage;
			this.pctbxResize.Anchor = AnchorStyles.None;
			this.pctbxResize.Cursor = System.Windows.Forms.Cursors.SizeNWSE;
			this.pctbxResize.Visible = false;
			this.pctbxResize.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pctbxResize_MouseDown);
			this.pctbxResize.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pctbxResize_MouseUp);
			this.pctbxResize.MouseMove += new System.Windows.Forms.MouseEventHandler(this.pctbxResize_MouseMove);
			// 
			// RoundForm
			// 
			this.AccessibleRole = System.Windows.Forms.AccessibleRole.Window;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(292, 273);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.lblClose,
																		  this.lblMax,
																		  this.lblMin,
																		  this.pctbxResize
																	  });
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.Name = "RoundForm";
			this.ResumeLayout(false);

		}
		#endregion
		#endregion

		protected override void OnSizeChanged(EventArgs e)
		{
			base.OnSizeChanged (e);

			// Refreshes the stored state from m_blnMin whenever the window is shown normal or
			// maximised, without raising WindowStateChanged; while the window is minimised the
			// stored state is left as it is.
			if (this.WindowState == FormWindowState.Normal || this.WindowState == FormWindowState.Maximized)
			{
				if(m_blnMin)
					m_enState = RoundFormState.SemiMinimized;
				else
					m_enState = RoundFormState.Normal;
			}
		}


		#region Events

		/// <summary>
		/// Process windows message
		/// </summary>
		/// <param name="m"></param>
		protected override void WndProc(ref Message m)
		{
			base.WndProc (ref m);
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad (e);

			// Under Mono the form's auto-scaling moves and widens the child controls after the
			// form's own resize has placed the buttons, so they are placed again here.
			setControlButtons();

			// Control button visibility
			if (this.Modal)
			{
				this.lblMin.Visible = false;
				this.lblMax.Visible = false;

				if(m_blnDlgWithoutClose)
					this.lblClose.Visible = false;
			}
		}

		/// <summary>
		/// Paint the form
		/// </summary>
		/// <param name="e"></param>
		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint (e);

			paintFormRegion(e);
		}

		/// <summary>
		/// On window resize
		/// </summary>
		/// <param name="e"></param>
		protected override void OnResize(EventArgs e)
		{
			base.OnResize (e);

			// The bar rectangle follows the form's width before the shape and button positions are
			// rebuilt.
			m_rctfBar.Width = this.Width;
			setFormRegion();
		}

		/// <summary>
		/// On mouse down
		/// </summary>
		/// <param name="e"></param>
		protected override void OnMouseDown(MouseEventArgs e)
		{
			int intDir;
			RectangleF		rctf;

			base.OnMouseDown (e);

			// The original coordinate for resizing
			m_ptOrigin.X = e.X;
			// The press position is kept in m_ptOrigin for the title bar hit test below.
			m_ptOrigin.Y = e.Y;

			if (m_blnAllowResize)
			{
				#region Resize---

				intDir = 0; // reset

				// Resize on left and right side
				if ((e.X > 0 && e.X < INT_RESIZE_SENSITIVITY))
				{
					if ((e.Y > 0 && e.Y < INT_RESIZE_SENSITIVITY)) intDir = Win32_API.INT_HITTEST_TOP_LEFT;
					else if ((e.Y > this.Height - INT_RESIZE_SENSITIVITY) && e.Y < this.Height) intDir = Win32_API.INT_HITTEST_BOTTOM_LEFT;
					else intDir = Win32_API.INT_HITTEST_LEFT;
				}
				
				else if ((e.X > this.Width - INT_RESIZE_SENSITIVITY) && (e.X < this.Width))
				{
					if ((e.Y > 0 && e.Y < INT_RESIZE_SENSITIVITY)) intDir = Win32_API.INT_HITTEST_TOP_RIGHT;
					else if ((e.Y > this.Height - INT_RESIZE_SENSITIVITY) && e.Y < this.Height) intDir = Win32_API.INT_HITTEST_BOTTOM_RIGHT;
					else intDir = Win32_API.INT_HITTEST_RIGHT;
				}

				// Resize on top and bottom border
				else
				{
					if ((e.Y > 0 && e.Y < INT_RESIZE_SENSITIVITY))
					{
						intDir = Win32_API.INT_HITTEST_TOP;
					}
					else if ((e.Y > this.Height - INT_RESIZE_SENSITIVITY) && e.Y < this.Height)
					{
						intDir = Win32_API.INT_HITTEST_BOTTOM;	
					}
				}
		
				if (intDir > 0)
				{
					// Mouse capture is released so the window itself can take over the press when
					// it receives the chosen code through SendMessage.
					Win32_API.ReleaseCapture();
					Win32_API.SendMessage(this.Handle, Win32_API.WM_NCLBUTTONDOWN, intDir, IntPtr.Zero);

				} // -Resize---
				else
				{
					#region Drag
					
					// Drag only against the empty space of the title bar
					rctf = m_rctfBar;
					// The drag area is the bar minus one button width on the left for the icon,
					// three button widths on the right for the control buttons, and the top
					// margin.
					rctf.X += FLT_CTRLBUTTON_WIDTH;
					rctf.Width -= FLT_CTRLBUTTON_WIDTH * 3;
					rctf.Y += FLT_BARTEXT_TOPMARGIN;
					rctf.Height -= FLT_BARTEXT_TOPMARGIN;

					if (rctf.Contains(m_ptOrigin))
					{
						m_blnDrag = true;
						Win32_API.ReleaseCapture();
						intDir = Win32_API.INT_HITTEST_CAPTION;
						Win32_API.SendMessage(this.Handle, Win32_API.WM_NCLBUTTONDOWN, intDir, IntPtr.Zero);
					}

					#endregion
				}

				#endregion
			}
			else
			{
				#region Drag
					
				// Drag only against the empty space of the title bar
				rctf = m_rctfBar;
				rctf.X += FLT_CTRLBUTTON_WIDTH;
				rctf.Width -= FLT_CTRLBUTTON_WIDTH * 3;
				rctf.Y += FLT_BARTEXT_TOPMARGIN;
				rctf.Height -= FLT_BARTEXT_TOPMARGIN;

				if (rctf.Contains(m_ptOrigin))
				{
					m_blnDrag = true;
					Win32_API.ReleaseCapture();
					intDir = Win32_API.INT_HITTEST_CAPTION;
					Win32_API.SendMessage(this.Handle, Win32_API.WM_NCLBUTTONDOWN, intDir, IntPtr.Zero);
				}

				#endregion
			}
		}

		/// <summary>
		/// On mouse up
		/// </summary>
		/// <param name="e"></param>
		protected override void OnMouseUp(MouseEventArgs e)
		{
			// Ends the drag flag set when a title bar drag began.
			if (m_blnDrag) m_blnDrag = false;

			base.OnMouseUp (e);
		}

		/// <summary>
		/// On mouse movement
		/// </summary>
		/// <param name="e"></param>
		protected override void OnMouseMove(MouseEventArgs e)
		{
			if (m_blnAllowResize)
			{
				// Left border
				if ((e.X > 0 && e.X < INT_RESIZE_SENSITIVITY))
				{
					if ((e.Y > 0 && e.Y < INT_RESIZE_SENSITIVITY)) this.Cursor = Cursors.SizeNWSE;
					else if ((e.Y > this.Height - INT_RESIZE_SENSITIVITY) && e.Y < this.Height) this.Cursor = Cursors.SizeNESW;
					else this.Cursor = Cursors.SizeWE;
				}

				// Right border
				else if ((e.X > this.Width - INT_RESIZE_SENSITIVITY) && e.X < this.Width)
				{
					if ((e.Y > 0 && e.Y < INT_RESIZE_SENSITIVITY)) this.Cursor = Cursors.SizeNESW;
					else if ((e.Y > this.Height - INT_RESIZE_SENSITIVITY) && e.Y < this.Height) this.Cursor = Cursors.SizeNWSE;
					else this.Cursor = Cursors.SizeWE;
				}
			
				// TopBottom
				else if ((e.Y > 0 && e.Y < INT_RESIZE_SENSITIVITY) || (e.Y > this.Height - INT_RESIZE_SENSITIVITY) && e.Y < this.Height)
				{
					this.Cursor = Cursors.SizeNS;
				}

				// DefaultArrow
				else
				{
					// The cursor is reset only when it differs, so moving across the middle of the
					// form does not keep reassigning it.
					if (this.Cursor != Cursors.Default) this.Cursor = Cursors.Default;
				}
			}
			else
			{
				if (this.Cursor != Cursors.Default) this.Cursor = Cursors.Default;
			}

			base.OnMouseMove (e);
		}
	
		private void lblCtrl_OnMouseDown(object sender, MouseEventArgs e)
		{
			// Records which mouse button pressed a control button, exposed through LastMouseButton
			// so click handlers can tell left from right, and cleared to None on release.
			m_enButton = e.Button;
		}

		private void lblCtrl_OnMouseUp(object sender, MouseEventArgs e)
		{
			m_enButton = MouseButtons.None;
		}
		
		private void lblMin_OnPaint(object sender, PaintEventArgs e)
		{
			if (!this.DesignMode && m_imgMin != null)
				e.Graphics.DrawImage(m_imgMin, lblMin.ClientRectangle, 0, 0, m_imgMin.Width, m_imgMin.Height, GraphicsUnit.Pixel);
		}

		private void lblMin_OnMouseEnter(object sender, System.EventArgs e)
		{
			// Hover swaps in the On image and Refresh repaints the label at once, not on the next
			// idle paint.
			m_imgMin = m_imgMinOn;
			lblMin.Refresh();
		}

		private void lblMin_OnMouseLeave(object sender, System.EventArgs e)
		{
			m_imgMin = m_imgMinOff;
			lblMin.Refresh();
		}

		private void lblMin_Click(object sender, System.EventArgs e)
		{
			// Minimises the real window, unlike the collapse button, and reports Minimized to any
			// listener.
			this.WindowState = FormWindowState.Minimized;
			m_enState = RoundFormState.Minimized;

			if (this.WindowStateChanged != null)
			{
				this.WindowStateChanged(m_enState);
			}
		}

		private void lblMax_OnPaint(object sender, PaintEventArgs e)
		{
			if (!this.DesignMode && m_imgMax != null)
				e.Graphics.DrawImage(m_imgMax, lblMax.ClientRectangle, 0, 0, m_imgMax.Width, m_imgMax.Height, GraphicsUnit.Pixel);
		}

		private void lblMax_OnMouseEnter(object sender, System.EventArgs e)
		{
			// While collapsed the button uses the second image pair, so its hover image matches
			// the current collapsed or normal state.
			if (!m_blnMin) m_imgMax = m_imgMaxOn1;
			else m_imgMax = m_imgMaxOn2;
			lblMax.Refresh();
		}

		private void lblMax_OnMouseLeave(object sender, System.EventArgs e)
		{
			if (!m_blnMin) m_imgMax = m_imgMaxOff1;
			else m_imgMax = m_imgMaxOff2;
			lblMax.Refresh();
		}

		private void lblMax_Click(object sender, System.EventArgs e)
		{
			// Collapse to the title bar
			if (!m_blnMin)
			{
				// m_blnMin is set before Height changes because the resize runs OnResize and
				// setFormRegion, which read it to size the shape; for example a 300-pixel form
				// with MinimizedHeight 24 collapses to 24 and is restored to 300.
				m_blnMin = true;
				m_intOrigHeight = this.Height;
				this.Height = m_intMinHeight;
				// The On image is chosen because the pointer is still over the button when it is
				// clicked.
				m_imgMax = m_imgMaxOn2;

				if (this.WindowStateChanged != null)
				{
					m_enState = RoundFormState.SemiMinimized;
					this.WindowStateChanged(m_enState);
				}
			}
				// Restore
			else
			{
				m_blnMin = false;
				this.Height = m_intOrigHeight;
				m_imgMax = m_imgMaxOn1;

				if (this.WindowStateChanged != null)
				{
					m_enState = RoundFormState.Normal;
					this.WindowStateChanged(m_enState);
				}

			}

			// Repaints the whole form so the title bar, border and button images match the new
			// height.
			this.Refresh();
		}

		private void lblClose_OnPaint(object sender, PaintEventArgs e)
		{
			if (!this.DesignMode && m_imgClose != null)
				e.Graphics.DrawImage(m_imgClose, lblClose.ClientRectangle, 0, 0, m_imgClose.Width, m_imgClose.Height, GraphicsUnit.Pixel);
		}
		
		private void lblClose_OnMouseEnter(object sender, System.EventArgs e)
		{
			m_imgClose = m_imgCloseOn;
			lblClose.Refresh();
		}

		private void lblClose_OnMouseLeave(object sender, System.EventArgs e)
		{
			m_imgClose = m_imgCloseOff;
			lblClose.Refresh();
		}

		private void lblClose_OnClick(object sender, System.EventArgs e)
		{
			// Closes the form through the normal Close path, so the usual closing events still
			// run.
			this.Close();
		}

		private void pctbxResize_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			m_rctResize.X = this.Left;
			m_rctResize.Y = this.Top;
			m_rctResize.Width = m_intWidth;
			m_rctResize.Height = m_intHeight;
			// DrawReversibleFrame inverts the screen pixels, so drawing the same rectangle a
			// second time erases it; the grip handlers rely on this pairing to move the dashed
			// outline without leaving traces.
			ControlPaint.DrawReversibleFrame(m_rctResize, Color.Empty, FrameStyle.Dashed);
		}

		private void pctbxResize_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			// On release the last outline is drawn once more to erase it, then its size is applied
			// to the form and the drag state is cleared.
			if (m_blnResize)
			{
				m_rctResize.X = this.Left;
				m_rctResize.Y = this.Top;
				m_rctResize.Width = m_intWidth;
				m_rctResize.Height = m_intHeight;
				ControlPaint.DrawReversibleFrame(m_rctResize, Color.Empty, FrameStyle.Dashed);
				this.Width = m_intWidth;
				this.Height = m_intHeight;
				m_blnResize = false;
			}
			else ControlPaint.DrawReversibleFrame(m_rctResize, Color.Empty, FrameStyle.Dashed);
		}

		private void pctbxResize_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			int	intWidth;
			int intHeight;

			if (e.Button == MouseButtons.Left)
			{
				// The new size runs from the form's top left corner to the pointer in screen
				// coordinates: with the form at (100,100) and the pointer at (450,260) it is 350
				// by 160, and at (250,150) it is clamped to 200 by 100.
				intWidth = Control.MousePosition.X - this.Location.X;
				intHeight = Control.MousePosition.Y - this.Location.Y;

				if (intWidth < INT_MINRESIZEWIDTH) intWidth = INT_MINRESIZEWIDTH;
				if (intHeight < INT_MINRESIZEHEIGHT) intHeight = INT_MINRESIZEHEIGHT;

				m_intWidth = intWidth;
				m_intHeight = intHeight;
				// The previous size starts as the current one, so the first outline has something
				// to erase against.
				if (m_intLastWidth == 0) m_intLastWidth = m_intWidth;
				if (m_intLastHeight == 0) m_intLastHeight = m_intHeight;

				// On the first move the rectangle from the press is left unchanged, so this draw
				// erases the frame drawn in pctbxResize_MouseDown; later moves redraw the previous
				// outline here to erase it.
				if (m_blnResize)
				{
					m_rctResize.Location = new Point(this.Left, this.Top);
					m_rctResize.Size = new Size(m_intLastWidth, m_intLastHeight);
				}
				else m_blnResize = true;
				ControlPaint.DrawReversibleFrame(m_rctResize, Color.Empty, FrameStyle.Dashed);

				m_intLastWidth = m_intWidth;
				m_intLastHeight = m_intHeight;

				// The new outline is drawn at the clamped size and stays on screen until the next
				// move or the release erases it.
				m_rctResize.Location = new Point(this.Left, this.Top);
				m_rctResize.Size = new Size(m_intWidth, m_intHeight);
				ControlPaint.DrawReversibleFrame(m_rctResize, Color.Empty, FrameStyle.Dashed);
			}
		}
	
		#endregion
	}
}
