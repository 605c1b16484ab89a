using System.Drawing;
using System.Windows.Forms;

namespace GallaRia.DotNet.Safari.SafariGUILib
{
	/// <summary>
	/// The delegate that defines the signature of the GetClientDimensions event of the RoundForm control.
	/// </summary>
	/// <param name="rctDimensions">The Rectangle that is set to the dimensions of the MDI client area of the RoundForm.</param>
	public delegate void MDIClientGetDimensionsHandler(out Rectangle rctDimensions);
}
