/*
 * The plain window that Main keeps behind the wizard pages (InstallStart.frmMdi): borderless,
 * covering the screen, in the skin's form colour and without a taskbar button of its own.
 */
using System.Windows.Forms;

namespace GarveTra
{
	public class frmBackGround : Form
	{
		public frmBackGround()
		{
			this.FormBorderStyle = FormBorderStyle.None;
			this.StartPosition = FormStartPosition.Manual;
			this.Bounds = Screen.PrimaryScreen.Bounds;
			this.BackColor = GUIContext.ActiveSkin.COLORS_BACK_FORM;
			this.Text = GUIContext.objDefaultValues.InstallerVersionString;
		}
	}
}
