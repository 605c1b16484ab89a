/*
 * The LEAP detail dialog that the "More..." button of the WLAN profile editor opens. LEAP has no
 * further settings either, so it is the EAP-MD5 dialog (OK and Cancel) under its own title.
 */
namespace GallaRia.DotNet.Safari.GUI
{
	public class FrmWLANLeap : FrmWLANMD5
	{
		public FrmWLANLeap()
		{
			this.Text = "LEAP";
		}
	}
}
