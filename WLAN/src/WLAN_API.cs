/*
 * The card calls WLan makes, routed to the binding of the card in use: NOKIA (ZM009.dll) when
 * DevManufacturer is "Nokia", which DetectDevices sets for the Nokia D211 card, else WLAN
 * (ZM005.dll). WLANSetWepStatus and WLANSetWEP are the bindings' WLANSetWEPStatus and
 * WLANSetWEPKey.
 */
using System;
using System.Runtime.InteropServices;

namespace WLAN
{
	/// <summary>
	/// Each wrapper reads DevManufacturer at call time, so it should be set before
	/// WLANOpenNdisDevice and left unchanged until WLANCloseDevHandle. The ZM005 binding keeps the
	/// opened adapter inside its own library, so later calls must reach the same library.
	/// </summary>
	internal class WLAN_API
	{
		/// <summary>
		/// Maker of the card in use; null or anything but "Nokia" routes to ZM005.dll.
		/// </summary>
		public static string DevManufacturer;

		/// <summary>
		/// This is an ordinal, case-sensitive comparison, so "nokia" or "Nokia " selects the WLAN
		/// binding. DetectDevices stores the first five characters of "Nokia D211 radio card
		/// driver", which is "Nokia" and matches.
		/// </summary>
		static bool IsNokia
		{
			get { return DevManufacturer == "Nokia"; }
		}

		public static WLAN_STATUS WLANInit()
		{
			return IsNokia ? NOKIA.WLANInit() : WLAN.WLANInit();
		}

		/// <summary>
		/// The pointer and count come from whichever library is chosen. WLan reads the buffer as
		/// consecutive WRAPI_NDIS_DEVICE records in both cases.
		/// </summary>
		public static WLAN_STATUS WLANEnumerateDevices(out IntPtr outArray, out Int32 size)
		{
			return IsNokia ? NOKIA.WLANEnumerateDevices(out outArray, out size) : WLAN.WLANEnumerateDevices(out outArray, out size);
		}

		public static WLAN_STATUS WLANCloseDevHandle()
		{
			return IsNokia ? NOKIA.WLANCloseDevHandle() : WLAN.WLANCloseDevHandle();
		}

		/// <summary>
		/// DetectDevices sets DevManufacturer just before calling this for the Nokia card, so that
		/// open goes to NOKIA.
		/// </summary>
		public static WLAN_STATUS WLANOpenNdisDevice(string ptstrDeviceName)
		{
			return IsNokia ? NOKIA.WLANOpenNdisDevice(ptstrDeviceName) : WLAN.WLANOpenNdisDevice(ptstrDeviceName);
		}

		/// <summary>
		/// GetLatestStatus and StopWLanCards use this call. Connection status 1 counts as
		/// connected, and card status 1 marks a card for parking.
		/// </summary>
		public static WLAN_STATUS WLANGetCardStatus(string strHardwareID, ref Int64 lngCardStatus, ref Int32 intConStatus)
		{
			return IsNokia ? NOKIA.WLANGetCardStatus(strHardwareID, ref lngCardStatus, ref intConStatus) : WLAN.WLANGetCardStatus(strHardwareID, ref lngCardStatus, ref intConStatus);
		}

		/// <summary>
		/// CheckConnectivity is the only caller in WLan, and it judges only intConStatus.
		/// </summary>
		public static WLAN_STATUS WLANGetCardStatus1(string strHardwareID, ref Int64 lngCardStatus, ref Int32 intConStatus)
		{
			return IsNokia ? NOKIA.WLANGetCardStatus1(strHardwareID, ref lngCardStatus, ref intConStatus) : WLAN.WLANGetCardStatus1(strHardwareID, ref lngCardStatus, ref intConStatus);
		}

		public static WLAN_STATUS WLANGetSSId(ref string strSSID)
		{
			return IsNokia ? NOKIA.WLANGetSSId(ref strSSID) : WLAN.WLANGetSSId(ref strSSID);
		}

		/// <summary>
		/// The length is passed through unchanged, so callers set it from the string themselves,
		/// for example BLANKSSID gives 2.
		/// </summary>
		public static WLAN_STATUS WLANSetSSId(ref string ptstrSSId, ref int ptuintSSIdLength)
		{
			return IsNokia ? NOKIA.WLANSetSSId(ref ptstrSSId, ref ptuintSSIdLength) : WLAN.WLANSetSSId(ref ptstrSSId, ref ptuintSSIdLength);
		}

		public static WLAN_STATUS WLANSetNetworkMode(ref int ptuintNetworkMode)
		{
			return IsNokia ? NOKIA.WLANSetNetworkMode(ref ptuintNetworkMode) : WLAN.WLANSetNetworkMode(ref ptuintNetworkMode);
		}

		public static WLAN_STATUS WLANGetNetworkMode(ref int ptuintNetworkMode)
		{
			return IsNokia ? NOKIA.WLANGetNetworkMode(ref ptuintNetworkMode) : WLAN.WLANGetNetworkMode(ref ptuintNetworkMode);
		}

		public static WLAN_STATUS WLANGetConfiguration(ref int intChannel)
		{
			return IsNokia ? NOKIA.WLANGetConfiguration(ref intChannel) : WLAN.WLANGetConfiguration(ref intChannel);
		}

		public static WLAN_STATUS WLANSetConfiguration(ref int intChannel)
		{
			return IsNokia ? NOKIA.WLANSetConfiguration(ref intChannel) : WLAN.WLANSetConfiguration(ref intChannel);
		}

		public static WLAN_STATUS WLANGetVersionNumber(string strDeviceDescription, ref string strVersionNumber, ref string strManufacturer)
		{
			return IsNokia ? NOKIA.WLANGetVersionNumber(strDeviceDescription, ref strVersionNumber, ref strManufacturer) : WLAN.WLANGetVersionNumber(strDeviceDescription, ref strVersionNumber, ref strManufacturer);
		}

		public static WLAN_STATUS WLANGetMacAddr(string strHardwareID, ref string strMacAddress)
		{
			return IsNokia ? NOKIA.WLANGetMacAddr(strHardwareID, ref strMacAddress) : WLAN.WLANGetMacAddr(strHardwareID, ref strMacAddress);
		}

		/// <summary>
		/// ConnectionStatistics treats the Nokia D211 reading as a percentage. Any other reading is
		/// offset by 114 and scaled.
		/// </summary>
		public static WLAN_STATUS WLANGetSignalStrength(ref int ptintRssi)
		{
			return IsNokia ? NOKIA.WLANGetSignalStrength(ref ptintRssi) : WLAN.WLANGetSignalStrength(ref ptintRssi);
		}

		/// <summary>
		/// A success status with a count of -1 makes getListOfNetworks return its previous list
		/// without reading the buffer.
		/// </summary>
		public static WLAN_STATUS WLANGetAPList(out IntPtr outArray, out Int32 size)
		{
			return IsNokia ? NOKIA.WLANGetAPList(out outArray, out size) : WLAN.WLANGetAPList(out outArray, out size);
		}

		public static WLAN_STATUS WLANDisassociate()
		{
			return IsNokia ? NOKIA.WLANDisassociate() : WLAN.WLANDisassociate();
		}

		/// <summary>
		/// Connect passes 1 here on every attempt, before it blanks the SSID.
		/// </summary>
		public static WLAN_STATUS WLANSetWepStatus(ref int intAuthMode)
		{
			return IsNokia ? NOKIA.WLANSetWEPStatus(ref intAuthMode) : WLAN.WLANSetWEPStatus(ref intAuthMode);
		}

		/// <summary>
		/// Connect reads bwepStatus back as its error flag, and a non-zero value ends the connect
		/// with error 55.
		/// </summary>
		public static WLAN_STATUS WLANSetWEP(string strKey, int intIndex, ref int intAuthMode, ref int bwepStatus, bool intKeyType)
		{
			return IsNokia ? NOKIA.WLANSetWEPKey(strKey, intIndex, ref intAuthMode, ref bwepStatus, intKeyType) : WLAN.WLANSetWEPKey(strKey, intIndex, ref intAuthMode, ref bwepStatus, intKeyType);
		}

		public static WLAN_STATUS WLANRemoveWEPKey(ref int intIndex)
		{
			return IsNokia ? NOKIA.WLANRemoveWEPKey(ref intIndex) : WLAN.WLANRemoveWEPKey(ref intIndex);
		}

		/// <summary>
		/// Registers a callback the card driver calls on association changes (1 associated, 0 not).
		/// The bindings hold no such call, so it binds the driver's export here.
		/// </summary>
		[DllImport(WLAN.STR_WLAN_DLL_NAME, EntryPoint="WLANDeviceIndication")]
		public static extern WLAN_STATUS DeviceIndication(DeviceIndicationDelegate objCallback);
	}
}
