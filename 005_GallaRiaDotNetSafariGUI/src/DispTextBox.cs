/*
 * The message box of a timed DisplayMessage dialog that has no buttons. DisplayMessage disables it,
 * so the user can neither type nor select; this box keeps the message readable by drawing the
 * text in its own colours rather than the greyed colours of a disabled text box.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace GallaRia.DotNet.Safari.GUI
{
	public class DispTextBox : TextBox
	{
		protected override void OnEnabledChanged(EventArgs e)
		{
			SetStyle(ControlStyles.UserPaint, !Enabled);
			base.OnEnabledChanged(e);
			Invalidate();
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			e.Graphics.Clear(BackColor);
			TextRenderer.DrawText(e.Graphics, Text, Font, ClientRectangle, ForeColor,
				TextFormatFlags.Left | TextFormatFlags.Top | TextFormatFlags.WordBreak | TextFormatFlags.TextBoxControl);
		}
	}
}
