/*
 * Error codes a WLAN device wrapper raises through its Error event when it cannot join an access
 * point; the main window shows the access-point message for these. The values are the codes the
 * WLAN plug-in (WLan.Connect) raises: 55 when the WEP key cannot be set, 11 when the card is
 * not associated after the SSID was set. No plug-in raises INVALID_WPA_KEY yet.
 */
namespace GallaRia.DotNet.Safari.GUI
{
	public enum WiFiExceptionCode
	{
		UNABLE_TO_LOCATE_SSID = 11,
		INVALID_WEP_KEY = 55,
		INVALID_WPA_KEY = 56
	}
}
