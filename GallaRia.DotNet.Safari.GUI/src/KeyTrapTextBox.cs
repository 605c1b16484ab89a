/*
 * Text box that reports Tab key-down messages as already handled during preprocessing, so the key
 * never reaches the normal Tab handling.
 */
using System.Windows.Forms;

namespace GallaRia.DotNet.Safari.GUI
{
	/// <summary>
	/// TextBox that swallows the Tab key before it is processed.
	/// </summary>
	public class KeyTrapTextBox : TextBox
	{
		private const int WM_KEYDOWN	= 0x0100;
		private const int WM_KEYUP		= 0x0101;
		private const int WM_CHAR		= 0x0102;

		public KeyTrapTextBox()
		{
		}

		public override bool PreProcessMessage(ref Message msg)
		{
			// The key code is taken from the low 16 bits of WParam.
			Keys keyCode = (Keys)((int)msg.WParam & 0xFFFF);
			if (msg.Msg == WM_KEYDOWN && keyCode == Keys.Tab)
				return true;
			return base.PreProcessMessage(ref msg);
		}
	}
}
