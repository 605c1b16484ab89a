/*
 * Wireless LAN authentication methods, from None at zero through EAP-FAST.
 */
namespace GallaRia.DotNet.Safari.Modules {
	public enum WLANAuthType {
		None = 0,
		MD5,
		EAP_SIM,
		TLS,
		TTLS,
		PEAP,
		LEAP,
		EAP_FAST
	}
}
