/*
 * Draws a vertical progress bar as a stack of filled boxes, growing upward from the bottom of the
 * control. Box height, spacing and client height decide how many boxes fit, and that count becomes
 * the maximum value. Setting the box height, margin or current value, or resizing the control,
 * recomputes that maximum, clamps the current value and repaints.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Diagnostics;

namespace WindowsControlLibrary1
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
			int l = ClientRectangle.Height;

			i = 0;
			if(m_intHeight > l)
				i = 1;
			else
				i = l/(m_intHeight + m_intMargin);
        
			//计算新的上限
			m_intMax = i;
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

			//绘盒子
			if(m_intCur > 0)	//有数量
			{
				// Drawing starts at the bottom, and each box's top edge is j minus the box height.
				j = ClientRectangle.Bottom - INT_BOX_VMARGIN;
				
				Brush b = new SolidBrush(m_clrFill);
				
				//循环绘制盒子
				for(i = 0; i < m_intCur; i ++)
				{
					Trace.WriteLine((j-m_intHeight).ToString());
	
					pe.Graphics.FillRectangle(b, INT_BOX_HMARGIN, j- m_intHeight, ClientRectangle.Width-INT_BOX_HMARGIN*2, m_intHeight);
	                
					// Moves up by one box plus the margin for the next box.
					j = j - (m_intHeight+m_intMargin);
				}

				b.Dispose();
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
