/*
 * The message box of a timed DisplayMessage dialog that has no buttons; DisplayMessage disables it,
 * so the message can be read but neither typed into nor selected. It is a plain text box.
 */
using System.Windows.Forms;

namespace GallaRia.DotNet.Safari.GUI
{
	public class DispTextBox : TextBox
	{
	}
}
