/*
 * A menu header with three looks. Inactive has no frame; PreActive, while hovered, is drawn with
 * drawMenuRect; Active, after a click, is drawn with drawMenuRect2 and a shadow, and the click
 * opens the associated context menu below the parent. Leaving the control always returns it to
 * Inactive. MakeActive and MakeInactive let owning code set the state directly. The caption is
 * centred from getTextSize's measured ink bounds.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace GallaRia.DotNet.Safari.SafariGUILib
{
	public class ImgMenu : System.Windows.Forms.UserControl
	{
		private const float FLT_BORDERWIDTH = 1.0F;
		private const float FLT_SHADOWWIDTH = 3.0F;
		private string m_strCaption;
		private ImgMenuState m_enState;
		private ContextMenu  m_ctmenuAssoc;
		private bool m_bln3dPreActive;
		private Color m_clrBorder;
		/// <summary>
		/// Used for both the hover and open states; the default Color.Empty means no background
		/// fill.
		/// </summary>
		private Color m_clrFill;

		public string Caption
		{
			get { return m_strCaption;}
			set 
			{
				m_strCaption = value;
				Invalidate();
			}
		}

		public ContextMenu AssociatedContextMenu
		{
			get { return m_ctmenuAssoc;}
			set { m_ctmenuAssoc = value;}
		}

		public bool PreActive3DBorder
		{
			get{return m_bln3dPreActive;}
			set{m_bln3dPreActive = value;}
		}
		
		public Color PreActiveBorderColor
		{
			get{return m_clrBorder;}
			set{m_clrBorder = value;}
		}
	
		public Color PreActiveFillColor
		{
			get{return m_clrFill;}
			set{m_clrFill = value;}
		}

		private void paintControlRegion(PaintEventArgs e)
		{
			
			Graphics grphCtrl = e.Graphics;
			if (m_enState == ImgMenuState.PreActive)
			{
				// The 3D option paints top and left white and bottom and right in the border
				// colour; otherwise all four sides share the border colour.
				if (m_bln3dPreActive)
					FuncLib.drawMenuRect(ClientRectangle,grphCtrl,Color.White,m_clrBorder,m_clrFill,FLT_BORDERWIDTH);
				else
					FuncLib.drawMenuRect(ClientRectangle,grphCtrl,m_clrBorder,m_clrBorder,m_clrFill,FLT_BORDERWIDTH);
			}
			else
				if (m_enState == ImgMenuState.Active)
					FuncLib.drawMenuRect2(ClientRectangle,grphCtrl,m_clrBorder,m_clrBorder,m_clrFill,FLT_BORDERWIDTH,FLT_SHADOWWIDTH);

			//Calculate size of text
			Size szObject =  FuncLib.getTextSize(grphCtrl,m_strCaption,Font,Size);
			// szObject is reused to hold the centring offsets. A width of 80 with text 40 wide
			// gives an x offset of 20 and a layout box 60 wide.
			szObject.Width = (Width-szObject.Width)/2;
			szObject.Height =(Height-szObject.Height)/2;
			RectangleF rctfObject = new RectangleF(szObject.Width,szObject.Height,Width-szObject.Width,Height-szObject.Height);
			Brush brObject;
			if (Enabled)
				brObject = new SolidBrush(ForeColor);
			else
				brObject = new SolidBrush(SystemColors.GrayText);

			using (StringFormat sfObject = new StringFormat(StringFormatFlags.FitBlackBox))
				grphCtrl.DrawString(m_strCaption,Font,brObject,rctfObject,sfObject);
			brObject.Dispose();
		}

		public void MakeInactive()
		{
			m_enState = ImgMenuState.Inactive;
			Invalidate();
		}

		public void MakeActive()
		{
			m_enState = ImgMenuState.Active;
			Invalidate();
		}
		#region -Constructor-
		public ImgMenu()
		{
			InitializeComponent();
			m_strCaption = "";
			m_enState = ImgMenuState.Inactive;
			m_bln3dPreActive = false;
			m_clrBorder = Color.Black;
			m_clrFill = Color.Empty;
			ResizeRedraw = true;
		}
		#endregion -Constructor-
		#region -Services:Dispose-
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null)
					components.Dispose();
			}
			base.Dispose( disposing );
		}
		#endregion -Services:Dispose-
		#region -Component Designer generated code-
		private System.ComponentModel.Container components = null;
		#endregion -Component Designer generated code-
		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
		}
		#region -Events:On-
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
			base.OnMouseEnter(e);
			m_enState = ImgMenuState.PreActive;
			Invalidate();
		}
		
		protected override void OnMouseLeave(EventArgs e)
		{
			base.OnMouseLeave(e);
			// Leaving resets to Inactive even after a click made it Active.
			m_enState = ImgMenuState.Inactive;
			Invalidate();
		}
		
		protected override void OnClick(EventArgs e)
		{
			base.OnClick(e);
			m_enState = ImgMenuState.Active;
			Invalidate();
			// ContextMenu.Show takes a position in ParentForm's coordinates. x adds this control's
			// left to its parent's left, and y is the parent's bottom edge; these match the form's
			// coordinates when the parent sits directly on the form.
			if (m_ctmenuAssoc !=null)
				m_ctmenuAssoc.Show(ParentForm,new System.Drawing.Point(Parent.Left+Left,Parent.Top+Parent.Height));
		}

		#endregion -Events:Mouse-
		#endregion -Events:On-
	}
}
