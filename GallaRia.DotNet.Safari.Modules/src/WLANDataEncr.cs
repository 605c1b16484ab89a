/*
 * Wireless LAN data encryption choices, numbered from None at zero.
 */
namespace GallaRia.DotNet.Safari.Modules {
	public enum WLANDataEncr {
		None = 0,
		WEP,
		CKIP,
		TKIP,
		AES_CCMP
	}
}
