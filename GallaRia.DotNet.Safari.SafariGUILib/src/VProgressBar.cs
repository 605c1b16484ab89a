/*
 * Draws a vertical progress bar as a stack of filled boxes, growing upward from the bottom of the
 * control. Box height, spacing and client height decide how many boxes fit, and that count becomes
 * the maximum value. Setting the box height, margin or current value, or resizing the control,
 * recomputes that maximum, clamps the current value and repaints. With a MaximumValue set, the
 * CurrentValue is shown as its share of the boxes; a Caption is drawn above the boxes and the
 * scale Captions beside them.
 */
using System;
using System.Collections;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Diagnostics;

namespace GallaRia.DotNet.Safari.SafariGUILib
{
	/// <summary>
	/// Vertical progress bar that draws its value as a stack of boxes.
	/// </summary>
	public class VProgressBar : System.Windows.Forms.UserControl
	{
		/// <summary>
		/// Boxes are inset by this much from the left and right edges, so each box is the client
		/// width minus twice this value.
		/// </summary>
		private const int INT_BOX_HMARGIN = 2;
		/// <summary>
		/// Gap between the client bottom and the lowest box.
		/// </summary>
		private const int INT_BOX_VMARGIN = 2;

		private int				m_intMax;
		private int				m_intCur;
		private Color				m_clrFill;
		private int				m_intMargin;
		private int				m_intHeight;
		private BorderStyle		m_enBordStyle;
		private Border3DStyle		m_en3dBordStyle;
		private int				m_intMaxValue;
		private int				m_intValue;
		private string			m_strCaption = "";
		private StringAlignment	m_enCaptionAlign;
		private ArrayList		m_alCaptions;
		private int				m_intShowCaptions;
		private Color			m_clrBack = Color.Empty;
		private int				m_intBoxWidth;

		public string Caption
		{
			get{ return m_strCaption;}
			set
			{
				m_strCaption = value;
				calcMaxSize();
			}
		}

		public StringAlignment CaptionAlignment
		{
			get{ return m_enCaptionAlign;}
			set
			{
				m_enCaptionAlign = value;
				Invalidate();
			}
		}

		/// <summary>
		/// Scale texts; the first ShowCaptions of them are drawn beside the boxes, evenly from
		/// the bottom, the last one at the top.
		/// </summary>
		public ArrayList Captions
		{
			get{ return m_alCaptions;}
			set
			{
				m_alCaptions = value;
				Invalidate();
			}
		}

		public int ShowCaptions
		{
			get{ return m_intShowCaptions;}
			set
			{
				m_intShowCaptions = value;
				Invalidate();
			}
		}

		/// <summary>
		/// Colour of the boxes above the current value; Color.Empty leaves them undrawn.
		/// </summary>
		public Color BoxBackColor
		{
			get{ return m_clrBack;}
			set
			{
				m_clrBack = value;
				Invalidate();
			}
		}

		/// <summary>
		/// Width of a box; 0 makes the boxes as wide as the control less the side margins.
		/// </summary>
		public int BoxWidth
		{
			get{ return m_intBoxWidth;}
			set
			{
				m_intBoxWidth = value;
				Invalidate();
			}
		}

		/// <summary>
		/// The value that fills every box; CurrentValue is shown as its share of MaxValue boxes.
		/// </summary>
		public int MaximumValue
		{
			get{ return m_intMaxValue;}
			set
			{
				m_intMaxValue = value;
				calcMaxSize();
			}
		}

		public int CurrentValue
		{
			get{ return m_intValue;}
			set
			{
				if(value < m_intMaxValue)
					m_intValue = value;
				else
					m_intValue = m_intMaxValue;
				calcMaxSize();
			}
		}

		/// <summary>
		/// Height of the caption line above the boxes; none without a caption.
		/// </summary>
		private int getCaptionHeight()
		{
			if(m_strCaption == null || m_strCaption.Length == 0)
				return 0;
			return Font.Height + INT_BOX_VMARGIN;
		}

		public Border3DStyle ThreeDBorder
		{
			get{ return m_en3dBordStyle;}
			set
			{
				m_en3dBordStyle = value;
				Invalidate();
			}	
		}

		public BorderStyle Border
		{
			get{ return m_enBordStyle;}
			set
			{
				m_enBordStyle = value;
				Invalidate();
			}	
		}

		public int BoxHeight
		{
			get{ return m_intHeight;}
			set
			{
				m_intHeight = value;
				calcMaxSize();
			}	
		}

		/// <summary>
		/// There is no setter; calcMaxSize derives this value from the client height.
		/// </summary>
		public int MaxValue
		{
			get{ return m_intMax;}
		}

		public int CurValue
		{
			get{ return m_intCur;}
			set
			{
				// Values above the maximum are clamped to it. A value of zero or below draws no
				// boxes, because OnPaint checks for a count above zero.
				if(value < m_intMax)
					m_intCur = value;
				else
					m_intCur = m_intMax;
				
				// Recomputes the capacity against the current size and also invalidates, so the
				// new value is repainted.
				calcMaxSize();
			}	
		}

		public Color BoxColor
		{
			get{ return m_clrFill;}
			set
			{
				m_clrFill = value;
				Invalidate();
			}	
		}

		public int Margin
		{
			get{ return m_intMargin;}
			set
			{
				m_intMargin = value;
				calcMaxSize();
			}
		}
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public VProgressBar()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			ResizeRedraw = true;
			SetStyle(	ControlStyles.UserPaint
					| ControlStyles.SupportsTransparentBackColor
					| ControlStyles.DoubleBuffer
					| ControlStyles.AllPaintingInWmPaint, true);
            
			m_intMargin = 10;
			m_enBordStyle = BorderStyle.None;
			m_en3dBordStyle = Border3DStyle.Flat;
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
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

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
		}
		#endregion

		/// <summary>
		/// Capacity is the client height divided by box height plus margin. For example, a height
		/// of 100 with a box height of 10 and a margin of 10 gives 100/20 = 5 boxes. A box taller
		/// than the client still counts as 1.
		/// </summary>
		private void calcMaxSize()
		{
			int i;
			int l = ClientRectangle.Height - getCaptionHeight();

			i = 0;
			if(m_intHeight > l)
				i = 1;
			else if(m_intHeight + m_intMargin != 0)
				i = l/(m_intHeight + m_intMargin);
        
			//计算新的上限
			m_intMax = i;
			// With a value scale set, the current value becomes its share of the boxes.
			if(m_intMaxValue > 0)
				m_intCur = m_intValue * m_intMax / m_intMaxValue;
			// Shrinking the control lowers the current value, and growing it again does not
			// restore the old value.
			if(m_intMax < m_intCur)
				m_intCur = m_intMax;
            
			Invalidate();
		}

		protected override void OnPaint(PaintEventArgs pe)
		{
			int		j;			//盒子的Y坐标
			int		i;			//盒子的数量

			base.OnPaint(pe);
            
			//绘制边框
			if(m_enBordStyle == BorderStyle.Fixed3D)
				ControlPaint.DrawBorder3D(pe.Graphics, ClientRectangle, m_en3dBordStyle);
			else
				if(m_enBordStyle == BorderStyle.FixedSingle)
					ControlPaint.DrawBorder(pe.Graphics, ClientRectangle, ForeColor, ButtonBorderStyle.Solid);

			int intBoxWidth = m_intBoxWidth > 0 ? m_intBoxWidth : ClientRectangle.Width-INT_BOX_HMARGIN*2;
			int intCaption = getCaptionHeight();

			// The caption line sits above the boxes.
			if(intCaption > 0)
			{
				StringFormat sf = new StringFormat();
				sf.Alignment = m_enCaptionAlign;
				Brush bt = new SolidBrush(ForeColor);
				pe.Graphics.DrawString(m_strCaption, Font, bt, new RectangleF(0, 0, ClientRectangle.Width, intCaption), sf);
				bt.Dispose();
				sf.Dispose();
			}

			// Scale texts beside the boxes: text k of ShowCaptions marks (k+1)/ShowCaptions of
			// the height of the boxes.
			if(m_alCaptions != null && m_intShowCaptions > 0)
			{
				int intBoxesHeight = m_intMax * (m_intHeight + m_intMargin);
				Brush bt = new SolidBrush(ForeColor);
				for(i = 0; i < m_intShowCaptions && i < m_alCaptions.Count; i ++)
				{
					j = ClientRectangle.Bottom - INT_BOX_VMARGIN - intBoxesHeight * (i + 1) / m_intShowCaptions;
					pe.Graphics.DrawString(m_alCaptions[i].ToString(), Font, bt, INT_BOX_HMARGIN * 2 + intBoxWidth, j - Font.Height / 2);
				}
				bt.Dispose();
			}

			//绘盒子
			if(m_intCur > 0 || m_clrBack != Color.Empty)	//有数量
			{
				// Drawing starts at the bottom, and each box's top edge is j minus the box height.
				j = ClientRectangle.Bottom - INT_BOX_VMARGIN;
				
				Brush b = new SolidBrush(m_clrFill);
				Brush bb = new SolidBrush(m_clrBack);
				
				//循环绘制盒子
				for(i = 0; i < m_intMax; i ++)
				{
					Trace.WriteLine((j-m_intHeight).ToString());
	
					// Boxes up to the current value take BoxColor, the rest BoxBackColor.
					if(i < m_intCur)
						pe.Graphics.FillRectangle(b, INT_BOX_HMARGIN, j- m_intHeight, intBoxWidth, m_intHeight);
					else if(m_clrBack != Color.Empty)
						pe.Graphics.FillRectangle(bb, INT_BOX_HMARGIN, j- m_intHeight, intBoxWidth, m_intHeight);
	                
					// Moves up by one box plus the margin for the next box.
					j = j - (m_intHeight+m_intMargin);
				}

				b.Dispose();
				bb.Dispose();
			}
		}

		protected override void OnResize(System.EventArgs e)
		{
			base.OnResize(e);

			// A new height changes how many boxes fit, so the maximum is recomputed here.
			calcMaxSize();
		}
	}
}
