/*
 * Builds GDI+ outline paths and draws menu frames for the custom controls. Every path builder uses
 * the same corner recipe: a three-point curve from the end of one edge, through the quarter
 * circle's 45-degree point, to the start of the next edge, then a straight line to the next
 * corner. Because no StartFigure is called, each call yields one connected figure traced
 * clockwise. The rounded builders fall back to a plain ellipse or rectangle when the rectangle
 * cannot hold two radii. getTextSize measures a caption's ink bounds, and the two drawMenuRect
 * variants paint the hover and open states of a menu header.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;

namespace GallaRia.DotNet.Safari.SafariGUILib
{
	public class FuncLib
	{
		/// <summary>
		/// The degree value is divided as a float before the multiply by the double pi, so 45 gives
		/// about 0.7854.
		/// </summary>
		public static double DegreeToRad(int intDegree)
		{
			const double dblPI = 3.141592653589793;
			return (((float)intDegree) / 180f) *dblPI;

		}

		public static GraphicsPath getRoundRectPath(Rectangle rctSource, int intRadius)
		{

			GraphicsPath gpObject = new GraphicsPath();
		    float fltCtrlEllipseWidth;

			// Inset from the corner to the arc's 45-degree point is r minus r times sin 45, about
			// 0.293 r. A radius of 7 gives about 2.05 pixels, so the middle curve point lies on
			// the true quarter circle.
			fltCtrlEllipseWidth = (float)(intRadius - intRadius * Math.Sin(DegreeToRad(45)));
			// When either side is no longer than two radii, the straight edges would have zero or
			// negative length, so the whole rectangle becomes an ellipse. For example, 10 by 30
			// with radius 7 takes this branch because 10 <= 14.
			if ((rctSource.Width <= 2*intRadius)||(rctSource.Height <= 2*intRadius))
			{
				gpObject.AddEllipse(rctSource);
				return gpObject;
			}
			
			//North-West Corner
			gpObject.AddCurve(new PointF[]{new PointF(rctSource.X,rctSource.Y + intRadius),
				new PointF(rctSource.X + fltCtrlEllipseWidth,rctSource.Y+fltCtrlEllipseWidth),
				new PointF(rctSource.X + intRadius,rctSource.Y)});
			// Right-1 and Bottom-1 keep the outline on the last pixel column and row inside the
			// rectangle, since Right and Bottom lie one past it.
			gpObject.AddLine(rctSource.X + intRadius,rctSource.Y,rctSource.Right-1-intRadius,rctSource.Y);
			
			//North-East Corner
			gpObject.AddCurve(new PointF[]{new PointF(rctSource.Right-1-intRadius,rctSource.Y),
											  new PointF(rctSource.Right-1-fltCtrlEllipseWidth,rctSource.Y+fltCtrlEllipseWidth),	
											  new PointF(rctSource.Right-1,rctSource.Y+intRadius)});
			gpObject.AddLine(rctSource.Right-1,rctSource.Y + intRadius,rctSource.Right-1,rctSource.Bottom-1-intRadius);

			//South-East Corner
			gpObject.AddCurve(new PointF[]{new PointF(rctSource.Right-1,rctSource.Bottom-1-intRadius),
											  new PointF(rctSource.Right-1-fltCtrlEllipseWidth,rctSource.Bottom-1-fltCtrlEllipseWidth),	
											  new PointF(rctSource.Right-1-intRadius,rctSource.Bottom-1)});
			gpObject.AddLine(rctSource.Right-1-intRadius,rctSource.Bottom-1,rctSource.X+intRadius,rctSource.Bottom-1);

			//South-West Corner
			gpObject.AddCurve(new PointF[]{new PointF(rctSource.X+intRadius,rctSource.Bottom-1),
											  new PointF(rctSource.X+fltCtrlEllipseWidth,rctSource.Bottom-1-fltCtrlEllipseWidth),	
											  new PointF(rctSource.X,rctSource.Bottom-1-intRadius)});
			gpObject.AddLine(rctSource.X,rctSource.Bottom-1-intRadius,rctSource.X,rctSource.Y + intRadius);
				
			// The last edge ends at the first curve's start point, which completes the outline;
			// the figure is also closed explicitly, since under Mono a Region made from the open
			// figure (RoundForm's window shape) leaves the window undrawn.
			gpObject.CloseFigure();
			return gpObject ;
		}

		/// <summary>
		/// Rounds only the two top corners. The path runs along the bottom edge, up the right side,
		/// across the top one pixel below Y and down the left side, leaving the bottom corners
		/// square.
		/// </summary>
		public static GraphicsPath getTopRoundRectPath(Rectangle rctSource, int intRadius)
		{

			GraphicsPath gpObject = new GraphicsPath();
			float fltCtrlEllipseWidth;

			fltCtrlEllipseWidth = (float)(intRadius - intRadius * Math.Sin(DegreeToRad(45)));
			// In the too-small case a plain rectangle is returned here, not an ellipse as in
			// getRoundRectPath.
			if ((rctSource.Width <= 2*intRadius)||(rctSource.Height <= 2*intRadius))
			{
				gpObject.AddRectangle(rctSource);
				return gpObject;
			}
			

			// Bottom and Right are used without the minus one, so the square base sits one pixel
			// lower and further right than the edges of getRoundRectPath.
			gpObject.AddLine(rctSource.X,rctSource.Bottom,
								rctSource.Right,rctSource.Bottom);
			
			gpObject.AddLine(rctSource.Right,rctSource.Bottom,rctSource.Right,rctSource.Y+1+intRadius);
			//North-East Corner
			gpObject.AddCurve(new PointF[]{new PointF(rctSource.Right,rctSource.Y+1+intRadius),	
											  new PointF(rctSource.Right-1-fltCtrlEllipseWidth,rctSource.Y+1+fltCtrlEllipseWidth),
											  new PointF(rctSource.Right-1-intRadius,rctSource.Y+1)});
			gpObject.AddLine(rctSource.Right-1-intRadius,rctSource.Y+1,rctSource.X + intRadius,rctSource.Y+1);

			
			//North-West Corner
			gpObject.AddCurve(new PointF[]{new PointF(rctSource.X+intRadius,rctSource.Y+1),
											  new PointF(rctSource.X+fltCtrlEllipseWidth,rctSource.Y+1+fltCtrlEllipseWidth),
											  new PointF(rctSource.X, rctSource.Y+1+intRadius)});
			
			gpObject.AddLine(rctSource.X, rctSource.Y+1+intRadius,rctSource.X,rctSource.Bottom);
				
			return gpObject ;
		}

		/// <summary>
		/// Mirror of getTopRoundRectPath: a straight top edge along Y and the bottom corners
		/// rounded on the last pixel row.
		/// </summary>
		public static GraphicsPath getBottomRoundRectPath(Rectangle rctSource, int intRadius)
		{

			GraphicsPath gpObject = new GraphicsPath();
			float fltCtrlEllipseWidth;

			fltCtrlEllipseWidth = (float)(intRadius - intRadius * Math.Sin(DegreeToRad(45)));
			if ((rctSource.Width <= 2*intRadius)||(rctSource.Height <= 2*intRadius))
			{
				gpObject.AddRectangle(rctSource);
				return gpObject;
			}
			

			gpObject.AddLine(rctSource.X,rctSource.Y,
								rctSource.Right,rctSource.Y);
			
			gpObject.AddLine(rctSource.Right,rctSource.Y,rctSource.Right,rctSource.Bottom-1-intRadius);
			//South-East Corner
			gpObject.AddCurve(new PointF[]{new PointF(rctSource.Right-1,rctSource.Bottom-1-intRadius),	
											  new PointF(rctSource.Right-1-fltCtrlEllipseWidth,rctSource.Bottom-1-fltCtrlEllipseWidth),
											  new PointF(rctSource.Right-1-intRadius,rctSource.Bottom-1)});
			gpObject.AddLine(rctSource.Right-1-intRadius,rctSource.Bottom-1,rctSource.X + intRadius,rctSource.Bottom-1);

			
			//South-West Corner
			gpObject.AddCurve(new PointF[]{new PointF(rctSource.X+intRadius,rctSource.Bottom-1),
											  new PointF(rctSource.X+fltCtrlEllipseWidth,rctSource.Bottom-1-fltCtrlEllipseWidth),
											  new PointF(rctSource.X, rctSource.Bottom-1-intRadius)});
			
			gpObject.AddLine(rctSource.X, rctSource.Bottom-1-intRadius,rctSource.X,rctSource.Y);
				
			return gpObject ;
		}

		/// <summary>
		/// Outlines a rounded rectangle with a notch cut from its top-right. The top edge stops 30
		/// pixels short of the right side, the outline drops to a shoulder at Y plus radius plus
		/// intFontSize, and then curves out to the right edge. There is no too-small fallback, so
		/// callers must pass a rectangle wide enough for the fixed offsets and tall enough for the
		/// shoulder.
		/// </summary>
		public static GraphicsPath getIrregHexagonPath(Rectangle rctSource, int intRadius, int intFontSize)
		{
			float fltCtrlEllipseWidth;
		
			fltCtrlEllipseWidth = (float)(intRadius - intRadius * Math.Sin(DegreeToRad(45)));
		
			GraphicsPath gpObject = new GraphicsPath();
			
			//North-West Corner
			gpObject.AddCurve(new PointF[]{new PointF(rctSource.X,rctSource.Y + intRadius),
											  new PointF(rctSource.X + fltCtrlEllipseWidth,rctSource.Y+fltCtrlEllipseWidth),
											  new PointF(rctSource.X + intRadius,rctSource.Y)});
			gpObject.AddLine(rctSource.X + intRadius,rctSource.Y,rctSource.Right-1-intRadius-30,rctSource.Y);
			
			//North-East Corner
			gpObject.AddCurve(new PointF[]{new PointF(rctSource.Right-1-intRadius-30,rctSource.Y),
											  new PointF(rctSource.Right-1-fltCtrlEllipseWidth-30,rctSource.Y+fltCtrlEllipseWidth),	
											  new PointF(rctSource.Right-1-30,rctSource.Y+fltCtrlEllipseWidth)});
			// The previous curve ended higher up, so GraphicsPath adds the connecting drop down to
			// this shoulder line. With radius 7 and font size 10, the shoulder lies 17 pixels
			// below the top.
			gpObject.AddLine(rctSource.Right-1-24,rctSource.Y+intRadius+intFontSize,rctSource.Right-1-fltCtrlEllipseWidth-12,rctSource.Y+intRadius+intFontSize);

			//Right Corner
			gpObject.AddCurve(new PointF[]{new PointF(rctSource.Right-1-fltCtrlEllipseWidth-12,rctSource.Y+intRadius+intFontSize),
											  new PointF(rctSource.Right-1-fltCtrlEllipseWidth,rctSource.Y+intRadius+intFontSize+fltCtrlEllipseWidth),	
											  new PointF(rctSource.Right-1,rctSource.Y+intRadius+intFontSize+fltCtrlEllipseWidth+12)});
			// The right edge resumes below the shoulder curve, at Y plus radius plus font size
			// plus the inset plus 12.
			gpObject.AddLine(rctSource.Right-1,rctSource.Y+intRadius+intFontSize+fltCtrlEllipseWidth+12,rctSource.Right-1,rctSource.Bottom-1-intRadius);
		
			//South-East Corner
			gpObject.AddCurve(new PointF[]{new PointF(rctSource.Right-1,rctSource.Bottom-1-intRadius),
											  new PointF(rctSource.Right-1-fltCtrlEllipseWidth,rctSource.Bottom-1-fltCtrlEllipseWidth),	
											  new PointF(rctSource.Right-1-intRadius,rctSource.Bottom-1)});
			gpObject.AddLine(rctSource.Right-1-intRadius,rctSource.Bottom-1,rctSource.X+intRadius,rctSource.Bottom-1);

			//South-West Corner
			gpObject.AddCurve(new PointF[]{new PointF(rctSource.X+intRadius,rctSource.Bottom-1),
											  new PointF(rctSource.X+fltCtrlEllipseWidth,rctSource.Bottom-1-fltCtrlEllipseWidth),	
											  new PointF(rctSource.X,rctSource.Bottom-1-intRadius)});
			gpObject.AddLine(rctSource.X,rctSource.Bottom-1-intRadius,rctSource.X,rctSource.Y + intRadius);
				
			return gpObject ;
		}

		/// <summary>
		/// Returns the rounded pixel bounds of the whole string laid out in a box of szObject,
		/// using one character range that covers every character. Empty text returns 0 by 0 at
		/// once. Text that wraps inside the box gives a taller result.
		/// </summary>
		public static Size getTextSize(Graphics grphObject, string strText, Font fntObject,Size szObject)
		{
			if (strText.Length == 0)
				return new Size(0,0);

			CharacterRange[] cr = { new CharacterRange(0,strText.Length) };
			StringFormat sfObject = new StringFormat();
			// FitBlackBox lets glyph overhang extend past the layout box instead of being clipped
			// from the measurement.
			sfObject.FormatFlags = StringFormatFlags.FitBlackBox;
			sfObject.SetMeasurableCharacterRanges(cr);

			RectangleF rctfObject = new RectangleF(0,0,szObject.Width,szObject.Height);
			Region[] rgArray = new Region[1];

			rgArray = grphObject.MeasureCharacterRanges(strText,fntObject,rctfObject,sfObject);

			// Only one range was set, so the result holds exactly one region.
			Rectangle rctObject = Rectangle.Round(rgArray[0].GetBounds(grphObject));
			foreach (Region rgObject in rgArray)
				rgObject.Dispose();
			sfObject.Dispose();
			return new Size(rctObject.Width,rctObject.Height);

		}
		
		/// <summary>
		/// Paints the optional fill first so the outline lies on top; Color.Empty skips the fill.
		/// clrOne draws the left and top sides and clrTwo the right and bottom, giving a raised
		/// look when clrOne is lighter.
		/// </summary>
		public static void drawMenuRect(Rectangle rctSource, Graphics grphCtrl, Color clrOne, Color clrTwo, Color clrFill, float fltWidth)
		{
			Pen penOne,penTwo;
			Brush brFill;
			if (clrFill != Color.Empty)
			{
				brFill = new SolidBrush(clrFill);
				grphCtrl.FillRectangle(brFill,rctSource);
				brFill.Dispose();
			}
			// The rectangle is a value copy, so shrinking it does not reach the caller. Removing
			// one pixel puts the right and bottom lines inside: 100 by 20 at the origin draws to x
			// 99 and y 19.
			rctSource.Width-= 1;
			rctSource.Height-=1;
			penOne = new Pen(clrOne,fltWidth);
			grphCtrl.DrawLines(penOne,new Point[]{new Point(rctSource.X,rctSource.Y+rctSource.Height),
												  new Point(rctSource.X,rctSource.Y),
												  new Point(rctSource.X+rctSource.Width,rctSource.Y)
												 });
			penOne.Dispose();

			penTwo = new Pen(clrTwo,fltWidth);
			grphCtrl.DrawLines(penTwo,new Point[]{new Point(rctSource.X+rctSource.Width,rctSource.Y),
												  new Point(rctSource.X+rctSource.Width,rctSource.Y+rctSource.Height),
												  new Point(rctSource.X,rctSource.Y+rctSource.Height)
												 });
			penTwo.Dispose();
		}

		/// <summary>
		/// Draws the left, top and right sides of a frame, leaving the bottom open, with an
		/// optional shadow strip along the right.
		/// </summary>
		public static void drawMenuRect2(Rectangle rctSource, Graphics grphCtrl, Color clrBorder, Color clrShadow, Color clrFill, float fltWidth,float fltShadowWidth)
		{
			Pen penOne,penTwo;
			Brush brFill;
			// The shadow width is taken off the frame first so the strip fits within the original
			// width. With width 100 and shadow 3, the frame's right side lands at x 97, and the
			// shadow line centred at 98.5 covers 97 to 100.
			if (clrShadow != Color.Empty) rctSource.Width-= (int)fltShadowWidth;
			if (clrFill != Color.Empty)
			{
				brFill = new SolidBrush(clrFill);
				grphCtrl.FillRectangle(brFill,rctSource);
				brFill.Dispose();
			}
			penOne = new Pen(clrBorder,fltWidth);
			grphCtrl.DrawLines(penOne,new Point[]{new Point(rctSource.X,rctSource.Y+rctSource.Height),
													 new Point(rctSource.X,rctSource.Y),
													 new Point(rctSource.X+rctSource.Width,rctSource.Y),
													 new Point(rctSource.X+rctSource.Width,rctSource.Y+rctSource.Height),
												 });
			penOne.Dispose();
			if (clrShadow != Color.Empty)
			{
				penTwo = new Pen(clrShadow,fltShadowWidth);
				// The shadow starts 5 pixels below the top, runs to the bottom, and is centred
				// half its width outside the frame.
				grphCtrl.DrawLine(penTwo, rctSource.X+rctSource.Width+fltShadowWidth/2,rctSource.Y+5,
					                      rctSource.X+rctSource.Width+fltShadowWidth/2,rctSource.Y+rctSource.Height);
				penTwo.Dispose();
			}
		}

	}
}
