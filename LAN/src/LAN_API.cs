/*
 * Binds LAN_API.dll, the wired-card driver library: it finds the wired card (hardware ID,
 * description, maker, MAC address), enables and disables it, applies static or DHCP addressing and
 * name servers (with the Loaders folder of the plug-in), and reports its driver version and link
 * state through the same calls the wireless driver names (WLANGetVersionNumber, WLANGetCardStatus).
 * Strings go as ANSI character pointers, bool as a four-byte BOOL; int results are 0 on success.
 */
using System.Runtime.InteropServices;

namespace LAN
{
	class LAN_API
	{
		[DllImport("LAN_API.dll")]
		public static extern string GetMacAddress();
		[DllImport("LAN_API.dll")]
		public static extern bool DisableLANCard(string strHardwareID);
		[DllImport("LAN_API.dll")]
		public static extern bool EnableLANCard(string strHardwareID);
		[DllImport("LAN_API.dll")]
		public static extern int GetLanCard_HardwareID(ref string strGUID, ref string strDeviceDesc, ref string strManufacturer, ref string strMacAddress);
		/// <summary>
		/// Driver version and maker of the card with this description.
		/// </summary>
		[DllImport("LAN_API.dll")]
		public static extern int WLANGetVersionNumber(string strDeviceDescription, ref string strVersionNumber, ref string strManufacturer);
		[DllImport("LAN_API.dll")]
		public static extern bool SetNetworkSettings(string strLoadersPath, string strHardwareID, string strDeviceDesc, string strIPAddress, string strSubnetMask, string strGateway, bool blnDHCPEnabled, bool blnAutoDNS, string strPrimaryDNS, string strSecondaryDNS);
		/// <summary>
		/// lngNdisStatus 0 when the card answers; intCardStatus 0 when its cable is connected, 1
		/// when not.
		/// </summary>
		[DllImport("LAN_API.dll")]
		public static extern int WLANGetCardStatus(string strDeviceName, ref long lngNdisStatus, ref int intCardStatus);
	}
}
