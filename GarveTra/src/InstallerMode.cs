/*
 * The installer mode that FrmMessagingClient compares with the edition in InStartup.XML. In
 * DOWNLOADNEW mode the wizard goes on through the VPN (FrmVPN), SalesForce (FrmSRF) and WebAct
 * (FrmAct) pages, whose answers FrmConfigDone writes for the Professional edition only, so the
 * mode has the Professional edition's number.
 */
namespace GarveTra
{
	public enum InstallerMode : int
	{
		DOWNLOADNEW = 0,
	}
}
