/*
 * A button that paints itself, stretching one of two images over its client area and drawing a
 * centred caption on top. The hover image shows while the pointer is over it and released; the
 * other image shows when the pointer is away or the button is pressed. The mouse handlers flip one
 * flag and repaint at once, and painting reads that flag. Alt plus the caption's underlined
 * letter, or Enter while focused, raises Click, and AutoSize widens the control from the caption's
 * measured width.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Runtime.CompilerServices;

namespace GallaRia.DotNet.Safari.SafariGUILib
{
	public class ImgButton : System.Windows.Forms.UserControl
	{
		private const float FLT_PENWIDTH = 2.0F;
		private const int INT_ROUND_RADIUS = 7;
		private const int INT_BOTTOM_MARGIN = 4;
		private System.Drawing.Image m_imgOff;
		private System.Drawing.Image m_imgOn;
		private string m_strCaption;
		/// <summary>
		/// True while the hover image should show; set on mouse enter and release, cleared on leave
		/// and press.
		/// </summary>
		private bool m_blnOnControl;
		private bool m_blnCaptionAtBottom;
		private bool m_blnShowFocusRect;
		private bool m_blnAutoSize;
		private ButtonStyleOptions m_enButtonStyle;
		private Color m_clrText;
		private bool m_blnCompactStyle;

		public ButtonStyleOptions ButtonStyle
		{
			get {return m_enButtonStyle;}
			set {m_enButtonStyle = value;}
		}

		/// <summary>
		/// Colour of the caption; Color.Empty draws it in ForeColor.
		/// </summary>
		public Color ColorText
		{
			get {return m_clrText;}
			set {m_clrText = value; this.Invalidate();}
		}

		/// <summary>
		/// A compact button draws its caption over the whole height, without the 2-pixel margins.
		/// </summary>
		public bool CompactStyle
		{
			get {return m_blnCompactStyle;}
			set {m_blnCompactStyle = value; this.Invalidate();}
		}

		public bool AutoSize
		{
			get {	return m_blnAutoSize;}
			set {m_blnAutoSize = value;}

		}

		public bool ShowFocusRect
		{
			get {	return m_blnShowFocusRect;}
			set {m_blnShowFocusRect = value;}

		}
		public string Caption
		{
			get 
			{	return m_strCaption;}

			// Resizes first when AutoSize is on, then repaints with the new text.
			set 
			{
				m_strCaption = value;
				setButtonSize();
				this.Invalidate();
			}
		}

		public Image ImageOff
		{
			get {return m_imgOff;}
			// Changing either image does not repaint; the new picture appears at the next repaint.
			set {m_imgOff = value;}
		}
		public Image ImageOn
		{
			get {return m_imgOn;}
			set {m_imgOn = value;}
		}

		public bool CaptionAtBottom
		{
			get {return m_blnCaptionAtBottom;}
			set {m_blnCaptionAtBottom = value;}
		}
	
		/// <summary>
		/// Only the width changes, to 1.65 times the caption's measured width, so 40 pixels becomes
		/// 66; the height is left as is. Turning AutoSize on does not resize by itself; the next
		/// Caption or Font change does.
		/// </summary>
		private void setButtonSize()
		{
			if (m_blnAutoSize)
			{
				Graphics grph = this.CreateGraphics();
				this.Width = (int)grph.MeasureString(m_strCaption,this.Font).Width;
				this.Width = (int)(this.Width*1.65);
				grph.Dispose();
			}
		}
		
		private void paintControlRegion(PaintEventArgs e)
		{
			Graphics grphCtrl = e.Graphics;
            System.Drawing.Rectangle rctAvailable = this.ClientRectangle;
			// Only the image matching the hover state is drawn, with no fallback, so a missing
			// image leaves that state blank apart from the caption.
			if (m_blnOnControl)
			{
				if (m_imgOn != null)
					grphCtrl.DrawImage(m_imgOn,rctAvailable,0,0,m_imgOn.Width,m_imgOn.Height, GraphicsUnit.Pixel);
			}
			else if (m_imgOff != null)
				grphCtrl.DrawImage(m_imgOff,rctAvailable,0,0,m_imgOff.Width,m_imgOff.Height, GraphicsUnit.Pixel);
		    
			//Draw text to screen
			RectangleF rctfObject;
			Brush brObject;
			
			if (Enabled)
				brObject = new SolidBrush(m_clrText == Color.Empty ? ForeColor : m_clrText);
			else
			    brObject = new SolidBrush(SystemColors.GrayText);
			System.Drawing.StringFormat strformatObject = new StringFormat(StringFormatFlags.NoClip);
		    // Show makes an ampersand underline the following letter, which is the same letter
		    // ProcessMnemonic reacts to.
		    strformatObject.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.Show;
			
			strformatObject.Alignment = StringAlignment.Center;
			if (!m_blnCaptionAtBottom)
				strformatObject.LineAlignment = StringAlignment.Center;
			else
				strformatObject.LineAlignment = StringAlignment.Far;

			rctfObject = new RectangleF(ClientRectangle.X,ClientRectangle.Y,ClientRectangle.Width,ClientRectangle.Height);
			// Shrinking the text box by 2 pixels at top and bottom keeps a bottom-aligned caption
			// off the edge.
			if (!m_blnCompactStyle)
			{
				rctfObject.Y += 2;
				rctfObject.Height-=4;
			}
            
			grphCtrl.DrawString(m_strCaption,Font,brObject,rctfObject,strformatObject);
			brObject.Dispose();
			strformatObject.Dispose();
			// The focus rectangle is inset 4 pixels on each side.
			if ((m_blnShowFocusRect)&&(Focused))
				ControlPaint.DrawFocusRectangle(e.Graphics,new System.Drawing.Rectangle(ClientRectangle.Left+4,ClientRectangle.Top+4,ClientRectangle.Width-8,ClientRectangle.Height-8)); 
		}

		#region -Constructors-
		public ImgButton()
		{
			InitializeComponent();
			this.ResizeRedraw = true;
			// Double buffering with all painting in WM_PAINT avoids flicker when the image swaps
			// on hover.
			SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint | ControlStyles.DoubleBuffer,true);
			m_strCaption = "";
			m_blnOnControl = false;
			m_blnCaptionAtBottom = false;
			m_blnShowFocusRect = false;
			m_blnAutoSize = false;
		}

		public ImgButton(string strCaption, System.Drawing.Image imgOff, System.Drawing.Image imgOn)
		{
			m_strCaption = strCaption;
			m_imgOff = imgOff;
			m_imgOn = imgOn;
			// Fields not set here keep their default false.
			m_blnOnControl = false;
			ResizeRedraw = true;
			SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint | ControlStyles.DoubleBuffer,true);
		}
		#endregion -Constructors-
		#region -Servics:Dispose-
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#endregion -Servics:Dispose-		
		
		#region -Component Designer generated code-
		private System.ComponentModel.Container components = null;

		#endregion -Component Designer generated code-
		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
		}

		#region -Events:On-
		/// <summary>
		/// Acts only when Alt is the sole modifier held and the button is enabled and visible.
		/// Returning true stops the key from reaching other controls.
		/// </summary>
		protected override bool ProcessMnemonic(char charCode)
		{
			if (Enabled && Visible)
				if ((Control.IsMnemonic(charCode,Caption)
					&& (Control.ModifierKeys == Keys.Alt)))
				{
					Focus();
					OnClick(EventArgs.Empty);
					return true;
				}
			return false;
		}

		protected override void OnKeyDown(KeyEventArgs e)
		{
			base.OnKeyDown (e);
			// Enter acts as a click after the base handling.
			if (e.KeyCode == Keys.Enter)
				OnClick(EventArgs.Empty);
		}

		protected override void OnGotFocus(EventArgs e)
		{
			// Only the focus rectangle depends on focus, so a repaint is needed only when it is
			// shown.
			if (m_blnShowFocusRect)
				Invalidate();
			base.OnGotFocus (e);
		}
		
		protected override void OnLostFocus(EventArgs e)
		{
			if (m_blnShowFocusRect)
				Invalidate();
			base.OnLostFocus (e);
		}
		#region -Events:Paint-
		protected override void OnPaint(PaintEventArgs  e)
		{
			base.OnPaint (e);
			paintControlRegion(e);
		}
		#endregion -Events:Paint-
		#region -Events:Mouse-
		protected override void OnMouseEnter(EventArgs e)
		{
			base.OnMouseEnter (e);
			m_blnOnControl = true;
			Invalidate();
			// DoEvents processes the pending paint right away, so the image swaps before the
			// handler returns.
			Application.DoEvents();
		}
		protected override void OnMouseLeave(EventArgs e)
		{	
			base.OnMouseLeave (e);
			m_blnOnControl = false;
			Invalidate();
			Application.DoEvents();
		}
		
		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown (e);
			// Pressing shows the non-hover image as a pressed look; releasing restores the hover
			// image.
			m_blnOnControl = false;
			Invalidate();
			Application.DoEvents();
		}
		
		protected override void OnMouseUp(MouseEventArgs e)
		{
			base.OnMouseUp (e);
			m_blnOnControl = true;
			Invalidate();
			Application.DoEvents();
		}
		#endregion -Events:Mouse-

		protected override void OnFontChanged(EventArgs e)
		{
			base.OnFontChanged (e);
			// A new font changes the caption's measured width, so AutoSize is recalculated.
			setButtonSize();			
		}
		#endregion -Events:On-	
	}
}
