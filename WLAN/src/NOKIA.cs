/*
 * Declares managed bindings to a second native wireless adapter library. Beyond the adapter calls,
 * it adds hardware initialisation, device enumeration, profile creation and a mode switch. Its
 * entry point names match those of class WLAN, but each binding names this class's own library, so
 * the two libraries can be loaded side by side. No call takes a handle, so the native library
 * keeps the opened device. A caller lists devices with WLANEnumerateDevices, opens one by name
 * with WLANOpenNdisDevice, queries or configures it, then releases it with WLANCloseDevHandle.
 */
using System;
using System.Runtime.InteropServices;

namespace WLAN
{
  /// <summary>
  /// Stateless and internal: only constants and static extern bindings. Identical method names in
  /// class WLAN cause no clash, because each class resolves exports against its own library.
  /// </summary>
  class NOKIA
	{
	  
			#region DLL File Path Declarations

			/// <summary>
			/// Environment variable searched for DLLs given by bare file name, which is how the
			/// library below is named.
			/// </summary>
			public const string STR_PATH = "PATH";

			/// <summary>
			/// A folder is searched only if it is on PATH before this class's library is first
			/// loaded, since loading happens once, on the first call to any of its imports.
			/// </summary>
			public const string STR_WLAN_DLL_FOLDER = "WRAPPI";

			/// <summary>
			/// Library named by every DllImport in this class. It must be a constant so attributes
			/// can use it. If it cannot be found when first needed, that call throws
			/// DllNotFoundException.
			/// </summary>
			public const string STR_NOKIA_DLL_NAME = "ZM009.dll";

			#endregion

      // To update the Path variable of Environment
		[DllImportAttribute("Kernel32.dll", EntryPoint="SetEnvironmentVariable")]
		public static extern bool SetEnvironmentVariable(string strName, string strValue);

			#region Function to Initialize WLAN Card hardware

		/// <summary>
		/// Takes nothing and has no SetLastError, so a failure shows only in the returned
		/// WLAN_STATUS, not in Marshal.GetLastWin32Error.
		/// </summary>
		[DllImportAttribute(STR_NOKIA_DLL_NAME, EntryPoint="WLANInit")]
		public static extern WLAN_STATUS WLANInit();

			#endregion

			#region Function to close WLAN Device handle

		/// <summary>
		/// Also has no SetLastError. With no argument, it releases whatever device the native
		/// library currently holds open.
		/// </summary>
		[DllImportAttribute(STR_NOKIA_DLL_NAME, EntryPoint="WLANCloseDevHandle")]
		public static extern WLAN_STATUS WLANCloseDevHandle();

			#endregion

			#region Function to Enumerate devices that are available for use

		/// <summary>
		/// The native side returns a pointer to its own buffer of device entries and a size. The
		/// marshaler copies nothing from behind the pointer and frees nothing, so the caller walks
		/// the buffer itself, for example with Marshal.PtrToStructure.
		/// </summary>
		[DllImportAttribute(STR_NOKIA_DLL_NAME, CharSet=CharSet.Auto,SetLastError=true, EntryPoint="WLANEnumerateDevices")]
		public static extern WLAN_STATUS WLANEnumerateDevices(out IntPtr outArray, out Int32 size);

			#endregion

			#region Function to get Adapter handle

		/// <summary>
		/// The name is sent as a null-terminated UTF-16 string. Later calls pass no handle, so they
		/// act on whatever this call opened.
		/// </summary>
		[DllImportAttribute(STR_NOKIA_DLL_NAME, CharSet=CharSet.Auto,SetLastError=true, EntryPoint="WLANOpenNdisDevice")]
		public static extern WLAN_STATUS WLANOpenNdisDevice([MarshalAs(UnmanagedType.LPWStr)] string ptstrDeviceName);

			#endregion

			#region Function to get the detected APs Information

		/// <summary>
		/// Same pointer-and-size shape as WLANEnumerateDevices. Reading entries from outArray is
		/// left to the caller.
		/// </summary>
		[DllImportAttribute(STR_NOKIA_DLL_NAME, CharSet=CharSet.Auto,SetLastError=true, EntryPoint="WLANGetAPList")]
		public static extern WLAN_STATUS WLANGetAPList(out IntPtr outArray, out Int32 size);

			#endregion

			#region Function to get Associated AP's MAC Address
		/// <summary>
		/// ref AnsiBStr lets the native side replace the BSTR, and the marshaler converts the
		/// replacement back into strMac_Addr.
		/// </summary>
		[DllImportAttribute(STR_NOKIA_DLL_NAME, CharSet=CharSet.Auto,SetLastError=true, EntryPoint="WLANGetAssociatedAP")]
		public static extern WLAN_STATUS WLANGetAssociatedAP([MarshalAs(UnmanagedType.AnsiBStr)] ref string strMac_Addr);

			#endregion

			#region Functions to get Card Status
		/// <summary>
		/// The hardware ID is input only. The card and connection status return through an 8-byte
		/// and a 4-byte slot passed by pointer.
		/// </summary>
		[DllImportAttribute(STR_NOKIA_DLL_NAME, CharSet=CharSet.Auto,SetLastError=true, EntryPoint="WLANGetCardStatus")]
		public static extern WLAN_STATUS WLANGetCardStatus([MarshalAs(UnmanagedType.LPStr)] string strHardwareID, ref Int64 lngCardStatus, ref Int32 intConStatus);

		/// <summary>
		/// Same signature as WLANGetCardStatus but bound to the distinct export WLANGetCardStatus1.
		/// </summary>
		[DllImportAttribute(STR_NOKIA_DLL_NAME, CharSet=CharSet.Auto,SetLastError=true, EntryPoint="WLANGetCardStatus1")]
		public static extern WLAN_STATUS WLANGetCardStatus1([MarshalAs(UnmanagedType.LPStr)] string strHardwareID, ref Int64 lngCardStatus, ref Int32 intConStatus);
	
			#endregion

			#region Function to Associate with BSSID
		/// <summary>
		/// The MAC address is input only; a by-value string is never copied back.
		/// </summary>
		[DllImportAttribute(STR_NOKIA_DLL_NAME, CharSet=CharSet.Auto,SetLastError=true, EntryPoint="WLANSetAssociatedAP")]
		public static extern WLAN_STATUS WLANSetAssociatedAP([MarshalAs(UnmanagedType.AnsiBStr)] string strMac_Addr);

			#endregion

			#region Function to Get SSID
		/// <summary>
		/// The SSID comes back as an ANSI string converted to a managed string, which is why strSSID is
		/// passed by ref.
		/// </summary>
		[DllImportAttribute(STR_NOKIA_DLL_NAME, CharSet=CharSet.Auto,SetLastError=true, EntryPoint="WLANGetSSId")]
		public static extern WLAN_STATUS WLANGetSSId([MarshalAs(UnmanagedType.LPStr)] ref string strSSID);

			#endregion

			#region Function to Set SSID
		/// <summary>
		/// The caller supplies the length rather than it being derived from the string here. Both
		/// values travel by pointer, so native code may rewrite either.
		/// </summary>
		[DllImportAttribute(STR_NOKIA_DLL_NAME, CharSet=CharSet.Auto,SetLastError=true, EntryPoint="WLANSetSSId")]
		public static extern WLAN_STATUS WLANSetSSId([MarshalAs(UnmanagedType.LPStr)] ref string ptstrSSId, ref int ptuintSSIdLength);

			#endregion

			#region Function to Get RTS Threshold
		public static WLAN_STATUS WLANGetRTSThreshold(ref ulong ptuintRTS_Thresh)
		{
			uint uintRTS_Thresh = (uint)ptuintRTS_Thresh;
			WLAN_STATUS status = WLANGetRTSThresholdNative(ref uintRTS_Thresh);
			ptuintRTS_Thresh = uintRTS_Thresh;
			return status;
		}

		[DllImportAttribute(STR_NOKIA_DLL_NAME, CharSet=CharSet.Auto,SetLastError=true, EntryPoint="WLANGetRTSThreshold")]
		private static extern WLAN_STATUS WLANGetRTSThresholdNative(ref uint ptuintRTS_Thresh);

			#endregion

			#region Function to Set RTS Threshold
		/// <summary>
		/// The threshold is passed by pointer as a 4-byte unsigned value.
		/// </summary>
		[DllImportAttribute(STR_NOKIA_DLL_NAME, CharSet=CharSet.Auto,SetLastError=true, EntryPoint="WLANSetRTSThreshold")]
		public static extern WLAN_STATUS WLANSetRTSThreshold(ref uint ptuintRTS_Thresh);

			#endregion

			#region Function to Get Fragmentation Threshold
		[DllImportAttribute(STR_NOKIA_DLL_NAME, CharSet=CharSet.Auto,SetLastError=true, EntryPoint="WLANGetFragThreshold")]
		public static extern WLAN_STATUS WLANGetFragThreshold(ref uint ptuintFrag_Thresh);

			#endregion

			#region Function to get Version Number and Manufacturer
		/// <summary>
		/// The description goes in only. Version and manufacturer return as ANSI strings converted to
		/// managed strings, so the ref arguments may start null.
		/// </summary>
		[DllImportAttribute(STR_NOKIA_DLL_NAME, CharSet=CharSet.Auto,SetLastError=true, EntryPoint="WLANGetVersionNumber")]
		public static extern WLAN_STATUS WLANGetVersionNumber([MarshalAs(UnmanagedType.LPStr)] string strDeviceDescription, [MarshalAs(UnmanagedType.LPStr)] ref string strVersionNumber, [MarshalAs(UnmanagedType.LPStr)] ref string strManufacturer);
    
			#endregion

			#region Function to Get MAC Address 
		[DllImportAttribute(STR_NOKIA_DLL_NAME, CharSet=CharSet.Auto,SetLastError=true, EntryPoint="WLANGetMacAddr")]
		public static extern WLAN_STATUS WLANGetMacAddr([MarshalAs(UnmanagedType.LPStr)] string strHardwareID, [MarshalAs(UnmanagedType.LPStr)] ref string strMacAddress);

			#endregion

			#region Function to Set Fragmentation Threshold
		/// <summary>
		/// Passed by pointer, so the native side may also write back the threshold it applied.
		/// </summary>
		[DllImportAttribute(STR_NOKIA_DLL_NAME, CharSet=CharSet.Auto,SetLastError=true, EntryPoint="WLANSetFragThreshold")]
		public static extern WLAN_STATUS WLANSetFragThreshold(ref uint ptunitFrag_Thresh);

			#endregion

			#region Function to Get Packet Stats
		/// <summary>
		/// The managed layout of DOT_11_STATS must match the native structure field for field,
		/// whether the runtime pins it or copies it in and out.
		/// </summary>
		[DllImportAttribute(STR_NOKIA_DLL_NAME, CharSet=CharSet.Auto,SetLastError=true, EntryPoint="WLANGetPacketStats")]
		public static extern WLAN_STATUS WLANGetPacketStats(ref DOT_11_STATS ptDOT_11_STATS);

			#endregion

			#region Function to Get Power Mode supported
		[DllImportAttribute(STR_NOKIA_DLL_NAME, CharSet=CharSet.Auto,SetLastError=true, EntryPoint="WLANGetPowerMode")]
		public static extern WLAN_STATUS WLANGetPowerMode(ref int ptintPowerMode);

			#endregion

			#region Function to Set Power Mode
		/// <summary>
		/// The power mode is exchanged as a 4-byte integer through a pointer, in the same shape as
		/// its getter above.
		/// </summary>
		[DllImportAttribute(STR_NOKIA_DLL_NAME, CharSet=CharSet.Auto,SetLastError=true, EntryPoint="WLANSetPowerMode")]
		public static extern WLAN_STATUS WLANSetPowerMode(ref int ptintPowerMode);

			#endregion

			#region Function to Get Network Type
		[DllImportAttribute(STR_NOKIA_DLL_NAME, CharSet=CharSet.Auto,SetLastError=true, EntryPoint="WLANGetNetworkTypes")]
		public static extern WLAN_STATUS WLANGetNetworkTypes(ref int ptintNetType);

			#endregion

			#region Function to Get Network Type in Use
		[DllImportAttribute(STR_NOKIA_DLL_NAME, CharSet=CharSet.Auto,SetLastError=true, EntryPoint="WLANGetNetworkTypeInUse")]
		public static extern WLAN_STATUS WLANGetNetworkTypeInUse(ref int ptintNetType);

			#endregion

			#region Function to Set Network Type in Use
		[DllImportAttribute(STR_NOKIA_DLL_NAME, CharSet=CharSet.Auto,SetLastError=true, EntryPoint="WLANSetNetworkTypeInUse")]
		public static extern WLAN_STATUS WLANSetNetworkTypeInUse(ref int ptintNetType);

			#endregion

			#region Function to Get Signal Strength
		/// <summary>
		/// The signal value is written into a signed 4-byte integer, so negative readings survive
		/// the call.
		/// </summary>
		[DllImportAttribute(STR_NOKIA_DLL_NAME, CharSet=CharSet.Auto,SetLastError=true, EntryPoint="WLANGetSignalStrength")]
		public static extern WLAN_STATUS WLANGetSignalStrength(ref int ptintRssi);

			#endregion

			#region Function to Get Number of Antennas supported
		[DllImportAttribute(STR_NOKIA_DLL_NAME, CharSet=CharSet.Auto,SetLastError=true, EntryPoint="WLANGetNumberOfAntennas")]
		public static extern WLAN_STATUS WLANGetNumberOfAntennas(ref uint ptuintRssi);

			#endregion

			#region Function to Get Desired Rates
		[DllImportAttribute(STR_NOKIA_DLL_NAME, CharSet=CharSet.Auto,SetLastError=true, EntryPoint="WLANGetDesiredRates")]
		public static extern WLAN_STATUS WLANGetDesiredRates([MarshalAs( UnmanagedType.AnsiBStr )]ref string strBitRates);

			#endregion

			#region Function to Disassociate from AP
		/// <summary>
		/// Takes no arguments and acts on the association held inside the native library.
		/// </summary>
		[DllImportAttribute(STR_NOKIA_DLL_NAME, CharSet=CharSet.Auto,SetLastError=true, EntryPoint="WLANDisassociate")]
		public static extern WLAN_STATUS WLANDisassociate();

			#endregion

			#region Function to Get Transmit Power Level
		[DllImportAttribute(STR_NOKIA_DLL_NAME, CharSet=CharSet.Auto,SetLastError=true, EntryPoint="WLANGetTxPowerLevel")]
		public static extern WLAN_STATUS WLANGetTxPowerLevel(ref uint ptuintTxPower);

			#endregion

			#region Function to Set Transmit Power Level

		/// <summary>
		/// Transmit power is passed by pointer as a 4-byte unsigned value.
		/// </summary>
		[DllImportAttribute(STR_NOKIA_DLL_NAME, CharSet=CharSet.Auto,SetLastError=true, EntryPoint="WLANSetTxPowerLevel")]
		public static extern WLAN_STATUS WLANSetTxPowerLevel(ref uint ptuintTxPower);

			#endregion

			#region Function to Get Network Mode

		[DllImportAttribute(STR_NOKIA_DLL_NAME, CharSet=CharSet.Auto,SetLastError=true, EntryPoint="WLANGetNetworkMode")]
		public static extern WLAN_STATUS WLANGetNetworkMode(ref int ptuintNetworkMode);

			#endregion

			#region Function to Set Network Mode

		[DllImportAttribute(STR_NOKIA_DLL_NAME, CharSet=CharSet.Auto,SetLastError=true, EntryPoint="WLANSetNetworkMode")]
		public static extern WLAN_STATUS WLANSetNetworkMode(ref int ptuintNetworkMode);

			#endregion

			#region Function to Get Configuration Params

		/// <summary>
		/// The only configuration value exchanged through this binding is the channel, a single
		/// 4-byte integer passed by pointer.
		/// </summary>
		[DllImportAttribute(STR_NOKIA_DLL_NAME, CharSet=CharSet.Auto,SetLastError=true, EntryPoint="WLANGetConfiguration")]
		public static extern WLAN_STATUS WLANGetConfiguration(ref int intChannel);

			#endregion

			#region Function to Set Configuration Params

		[DllImportAttribute(STR_NOKIA_DLL_NAME, CharSet=CharSet.Auto,SetLastError=true, EntryPoint="WLANSetConfiguration")]
		public static extern WLAN_STATUS WLANSetConfiguration(ref int intChannel);

			#endregion

			#region Function to Get Authentication Type

		[DllImportAttribute(STR_NOKIA_DLL_NAME, CharSet=CharSet.Auto,SetLastError=true, EntryPoint="WLANGetAuthMode")]
		public static extern WLAN_STATUS WLANGetAuthMode(ref int ptintAuthMode);

			#endregion

			#region Function to Set Authentication Type

		/// <summary>
		/// The authentication mode goes by pointer, so the native side can write back the mode it
		/// applied.
		/// </summary>
		[DllImportAttribute(STR_NOKIA_DLL_NAME, CharSet=CharSet.Auto,SetLastError=true, EntryPoint="WLANSetAuthMode")]
		public static extern WLAN_STATUS WLANSetAuthMode(ref int ptintAuthMode);

			#endregion

			#region Function to Set Profile

		/// <summary>
		/// Nothing is passed, so whatever profile it applies comes from state inside the native
		/// library. SetLastError is set, so a Win32 error code can be read afterwards.
		/// </summary>
		[DllImportAttribute(STR_NOKIA_DLL_NAME, CharSet=CharSet.Auto,SetLastError=true, EntryPoint="WLANSetGPRSProfile")]
		public static extern WLAN_STATUS WLANSetGPRSProfile();

			#endregion

			#region Function to Set Nokia Mode

		/// <summary>
		/// The mode goes by value as a 4-byte integer, so unlike most setters here nothing is
		/// written back to the caller.
		/// </summary>
		[DllImportAttribute(STR_NOKIA_DLL_NAME, CharSet=CharSet.Auto,SetLastError=true, EntryPoint="WLANSetMode")]
		public static extern WLAN_STATUS WLANSetMode(Int32 intMode);

			#endregion

			#region Function to Create New Profile

		/// <summary>
		/// Takes no parameters, so the new profile's contents are not supplied through this
		/// binding.
		/// </summary>
		[DllImportAttribute(STR_NOKIA_DLL_NAME, CharSet=CharSet.Auto,SetLastError=true, EntryPoint="WLANCreateNewProfile")]
		public static extern WLAN_STATUS WLANCreateNewProfile();

			#endregion

			#region Function to Set WEP Key

		/// <summary>
		/// strKey and intIndex go in by value, and the authentication mode and WEP status by
		/// pointer. The trailing bool is marshaled as a 4-byte Win32 BOOL, with true as 1.
		/// </summary>
		[DllImportAttribute(STR_NOKIA_DLL_NAME, CharSet=CharSet.Auto, SetLastError=true, EntryPoint="WLANSetWEPKey")]
		public static extern WLAN_STATUS WLANSetWEPKey([MarshalAs(UnmanagedType.LPStr)] string strKey, int intIndex, ref int intAuthMode, ref int bwepStatus, bool intKeyType);

			#endregion

			#region Function to Remove Wep Key

		/// <summary>
		/// The index goes by pointer, unlike WLANSetWEPKey's by-value index, so a variable must be
		/// passed.
		/// </summary>
		[DllImportAttribute(STR_NOKIA_DLL_NAME, CharSet=CharSet.Auto,SetLastError=true, EntryPoint="WLANRemoveWEPKey")]
		public static extern WLAN_STATUS WLANRemoveWEPKey(ref int intIndex);

			#endregion

			#region Function to Set WEP Status

		[DllImportAttribute(STR_NOKIA_DLL_NAME, CharSet=CharSet.Auto, SetLastError=true, EntryPoint="WLANSetWEPStatus")]
		public static extern WLAN_STATUS WLANSetWEPStatus(ref int intAuthMode);

			#endregion

			#region Function to Get WEP Status

		/// <summary>
		/// Reads the WEP state into a 4-byte integer through a pointer.
		/// </summary>
		[DllImportAttribute(STR_NOKIA_DLL_NAME, CharSet=CharSet.Auto,SetLastError=true, EntryPoint="WLANGetWepStatus")]
		public static extern WLAN_STATUS WLANGetWepStatus(ref int intStatus);

			#endregion
        
			#region Function to Get Card Status

		[DllImportAttribute(STR_NOKIA_DLL_NAME, CharSet=CharSet.Auto,SetLastError=true, EntryPoint="WLANGetCardStatus")]
		public static extern WLAN_STATUS WLANGetCardStatus();

			#endregion
        
    }
}
