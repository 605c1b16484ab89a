namespace GallaRia.DotNet.Safari.Modules {
	/// <summary>
	/// Summary description for WEPAuthenticationMode.
	/// </summary>
	public enum WEPAuthenticationMode {
		Open=0,	// 802.11 Open System Authentication: the mode by default.
		Shared,	// 802.11 Shared Key Authentication
		WPA_Enterprise, // WPA-Radius : WPA Authentication
		WPA2_Enterprise, // WPA2-Radius
		WPA_Personal, // WPA-PSK: WPA Authentication with preshared key
		WPA2_Personal // WPA2-PSK : WPA 2 Authentication with preshared key
	}
}
