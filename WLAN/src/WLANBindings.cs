/*
 * Declares managed bindings to a native wireless adapter library so managed code can open an
 * adapter, scan and join access points, read signal, statistics and thresholds, and change SSID,
 * power, channel, authentication and WEP settings. None of the calls takes an adapter handle, so
 * the adapter chosen by WLANOpenNdisDevice is held inside the native library, and every later call
 * acts on it until WLANCloseDevHandle releases it. Driver results come back as a WLAN_STATUS
 * return value, and data comes back through ref and out parameters.
 */
using System;
using System.Runtime.InteropServices;

namespace WLAN
{
  /// <summary>
  /// Holds no state of its own: every member is a constant or a static extern binding. With no
  /// access modifier, the class is internal to its assembly.
  /// </summary>
  class WLAN
	{
	  
		#region DLL File Path Declarations

			/// <summary>
			/// Name of the environment variable that Windows searches when a DLL is given by bare
			/// file name, as STR_WLAN_DLL_NAME is in every import below.
			/// </summary>
			public const string STR_PATH = "PATH";

			/// <summary>
			/// A folder is searched for the library only if it is on PATH before the first call
			/// into that library, for example by appending it through SetEnvironmentVariable.
			/// SetEnvironmentVariable changes only the current process's environment.
			/// </summary>
			public const string STR_WLAN_DLL_FOLDER = "WRAPPI";

			/// <summary>
			/// Every DllImport in this class names this library, and it must be a constant to
			/// appear in those attributes. Nothing loads the library until one of its imports is
			/// first called. A missing file then throws DllNotFoundException, and a missing export
			/// throws EntryPointNotFoundException on the first call of that method.
			/// </summary>
			public const string STR_WLAN_DLL_NAME = "ZM005.dll";

		#endregion
    
			// To update the Path variable of Environment
		[DllImportAttribute("Kernel32.dll", EntryPoint="SetEnvironmentVariable")]
		public static extern bool SetEnvironmentVariable(string strName, string strValue);


			#region Function to close WLAN Device handle

		/// <summary>
		/// Has no SetLastError, so Marshal.GetLastWin32Error after this call still reports an
		/// earlier call's error. It takes no arguments, so it releases whatever adapter the native
		/// library holds open.
		/// </summary>
		[DllImportAttribute(STR_WLAN_DLL_NAME, EntryPoint="WLANCloseDevHandle")]
		public static extern WLAN_STATUS WLANCloseDevHandle();

		[DllImportAttribute(STR_WLAN_DLL_NAME, EntryPoint="WLANInit")]
		public static extern WLAN_STATUS WLANInit();

		[DllImportAttribute(STR_WLAN_DLL_NAME, CharSet=CharSet.Auto,SetLastError=true, EntryPoint="WLANEnumerateDevices")]
		public static extern WLAN_STATUS WLANEnumerateDevices(out IntPtr outArray, out Int32 size);

			#endregion

			#region Function to get Adapter handle

		/// <summary>
		/// The device name is sent as a null-terminated UTF-16 string whatever the CharSet.
		/// SetLastError=true makes the runtime save the Win32 error code right after the call. Read
		/// it with Marshal.GetLastWin32Error before another platform call overwrites it.
		/// </summary>
		[DllImportAttribute(STR_WLAN_DLL_NAME, CharSet=CharSet.Auto,SetLastError=true, EntryPoint="WLANOpenNdisDevice")]
		public static extern WLAN_STATUS WLANOpenNdisDevice([MarshalAs(UnmanagedType.LPWStr)] string ptstrDeviceName);

			#endregion

			#region Function to get the detected APs Information

		/// <summary>
		/// The native side hands back a pointer to its own buffer of access point entries, plus a
		/// size. The marshaler neither copies nor frees what the pointer refers to, so the caller
		/// reads entries from it, for example with Marshal.PtrToStructure, stepping by the
		/// element's Marshal.SizeOf.
		/// </summary>
		[DllImportAttribute(STR_WLAN_DLL_NAME, CharSet=CharSet.Auto,SetLastError=true, EntryPoint="WLANGetAPList")]
		public static extern WLAN_STATUS WLANGetAPList(out IntPtr outArray, out Int32 size);

			#endregion

			#region Function to get Associated AP's MAC Address
		/// <summary>
		/// With ref, AnsiBStr sends the string as a length-prefixed single-byte BSTR and converts
		/// back whatever BSTR the native side leaves in its place. That is how the MAC address
		/// reaches strMac_Addr. A null reference goes across as a null BSTR.
		/// </summary>
		[DllImportAttribute(STR_WLAN_DLL_NAME, CharSet=CharSet.Auto,SetLastError=true, EntryPoint="WLANGetAssociatedAP")]
		public static extern WLAN_STATUS WLANGetAssociatedAP([MarshalAs(UnmanagedType.AnsiBStr)] ref string strMac_Addr);

			#endregion

			#region Functions to get Card Status
		/// <summary>
		/// strHardwareID goes in only, because a by-value string is never copied back. The two
		/// status values return through an 8-byte and a 4-byte ref slot, so whatever they hold
		/// before the call is also visible to the native code.
		/// </summary>
		[DllImportAttribute(STR_WLAN_DLL_NAME, CharSet=CharSet.Auto,SetLastError=true, EntryPoint="WLANGetCardStatus")]
		public static extern WLAN_STATUS WLANGetCardStatus([MarshalAs(UnmanagedType.LPStr)] string strHardwareID, ref Int64 lngCardStatus, ref Int32 intConStatus);

    /// <summary>
    /// Same signature as WLANGetCardStatus, but bound to the separate export WLANGetCardStatus1.
    /// </summary>
    [DllImportAttribute(STR_WLAN_DLL_NAME, CharSet=CharSet.Auto,SetLastError=true, EntryPoint="WLANGetCardStatus1")]
		public static extern WLAN_STATUS WLANGetCardStatus1([MarshalAs(UnmanagedType.LPStr)] string strHardwareID, ref Int64 lngCardStatus, ref Int32 intConStatus);

			#endregion

			#region Function to Associate with BSSID
		/// <summary>
		/// The MAC address goes in only, as a single-byte BSTR, and nothing is written back to the
		/// caller.
		/// </summary>
		[DllImportAttribute(STR_WLAN_DLL_NAME, CharSet=CharSet.Auto,SetLastError=true, EntryPoint="WLANSetAssociatedAP")]
		public static extern WLAN_STATUS WLANSetAssociatedAP([MarshalAs(UnmanagedType.AnsiBStr)] string strMac_Addr);

			#endregion

			#region Function to Get SSID
		[DllImportAttribute(STR_WLAN_DLL_NAME, CharSet=CharSet.Auto,SetLastError=true, EntryPoint="WLANGetSSId")]
		public static extern WLAN_STATUS WLANGetSSId([MarshalAs(UnmanagedType.LPStr)] ref string strSSID);

			#endregion

			#region Function to Set SSID
		/// <summary>
		/// Both the SSID and its length travel as pointers, so native code may rewrite either. The
		/// length is whatever the caller supplies, not computed from the string here, so the caller
		/// must keep it consistent with ptstrSSId.
		/// </summary>
		[DllImportAttribute(STR_WLAN_DLL_NAME, CharSet=CharSet.Auto,SetLastError=true, EntryPoint="WLANSetSSId")]
		public static extern WLAN_STATUS WLANSetSSId([MarshalAs(UnmanagedType.LPStr)] ref string ptstrSSId, ref int ptuintSSIdLength);

			#endregion

			#region Function to Get RTS Threshold
		[DllImportAttribute(STR_WLAN_DLL_NAME, CharSet=CharSet.Auto,SetLastError=true, EntryPoint="WLANGetRTSThreshold")]
		private static extern WLAN_STATUS WLANGetRTSThreshold32(ref uint ptuintRTS_Thresh);

		public static WLAN_STATUS WLANGetRTSThreshold(ref ulong ptuintRTS_Thresh)
		{
			uint uintRTS_Thresh = (uint)ptuintRTS_Thresh;
			WLAN_STATUS status = WLANGetRTSThreshold32(ref uintRTS_Thresh);
			ptuintRTS_Thresh = uintRTS_Thresh;
			return status;
		}

			#endregion

			#region Function to Set RTS Threshold
		/// <summary>
		/// The threshold is passed by pointer as a 4-byte unsigned value, so the native side can
		/// also write a value back into it.
		/// </summary>
		[DllImportAttribute(STR_WLAN_DLL_NAME, CharSet=CharSet.Auto,SetLastError=true, EntryPoint="WLANSetRTSThreshold")]
		public static extern WLAN_STATUS WLANSetRTSThreshold(ref uint ptuintRTS_Thresh);

			#endregion

			#region Function to Get Fragmentation Threshold
		[DllImportAttribute(STR_WLAN_DLL_NAME, CharSet=CharSet.Auto,SetLastError=true, EntryPoint="WLANGetFragThreshold")]
		public static extern WLAN_STATUS WLANGetFragThreshold(ref uint ptuintFrag_Thresh);

			#endregion

			#region Function to get Version Number and Manufacturer
		/// <summary>
		/// strDeviceDescription goes in only. Version and manufacturer come back as ANSI strings converted
		/// to managed strings, so both ref arguments may start null.
		/// </summary>
		[DllImportAttribute(STR_WLAN_DLL_NAME, CharSet=CharSet.Auto,SetLastError=true, EntryPoint="WLANGetVersionNumber")]
		public static extern WLAN_STATUS WLANGetVersionNumber([MarshalAs(UnmanagedType.LPStr)] string strDeviceDescription, [MarshalAs(UnmanagedType.LPStr)] ref string strVersionNumber, [MarshalAs(UnmanagedType.LPStr)] ref string strManufacturer);
    
			#endregion

			#region Function to Get MAC Address 
		[DllImportAttribute(STR_WLAN_DLL_NAME, CharSet=CharSet.Auto,SetLastError=true, EntryPoint="WLANGetMacAddr")]
		public static extern WLAN_STATUS WLANGetMacAddr([MarshalAs(UnmanagedType.LPStr)] string strHardwareID, [MarshalAs(UnmanagedType.LPStr)] ref string strMacAddress);

			#endregion

			#region Function to Set Fragmentation Threshold
		[DllImportAttribute(STR_WLAN_DLL_NAME, CharSet=CharSet.Auto,SetLastError=true, EntryPoint="WLANSetFragThreshold")]
		public static extern WLAN_STATUS WLANSetFragThreshold(ref uint ptunitFrag_Thresh);

			#endregion

			#region Function to Get Packet Stats
		/// <summary>
		/// Whether the runtime pins the structure or copies it in and out, the managed layout of
		/// DOT_11_STATS must match the native one exactly. Otherwise counters land in the wrong
		/// fields.
		/// </summary>
		[DllImportAttribute(STR_WLAN_DLL_NAME, CharSet=CharSet.Auto,SetLastError=true, EntryPoint="WLANGetPacketStats")]
		public static extern WLAN_STATUS WLANGetPacketStats(ref DOT_11_STATS ptDOT_11_STATS);

			#endregion

			#region Function to Get Power Mode supported
		[DllImportAttribute(STR_WLAN_DLL_NAME, CharSet=CharSet.Auto,SetLastError=true, EntryPoint="WLANGetPowerMode")]
		public static extern WLAN_STATUS WLANGetPowerMode(ref int ptintPowerMode);

			#endregion

			#region Function to Set Power Mode
		[DllImportAttribute(STR_WLAN_DLL_NAME, CharSet=CharSet.Auto,SetLastError=true, EntryPoint="WLANSetPowerMode")]
		public static extern WLAN_STATUS WLANSetPowerMode(ref int ptintPowerMode);

			#endregion

			#region Function to Get Network Type
		[DllImportAttribute(STR_WLAN_DLL_NAME, CharSet=CharSet.Auto,SetLastError=true, EntryPoint="WLANGetNetworkTypes")]
		public static extern WLAN_STATUS WLANGetNetworkTypes(ref int ptintNetType);

			#endregion

			#region Function to Get Network Type in Use
		[DllImportAttribute(STR_WLAN_DLL_NAME, CharSet=CharSet.Auto,SetLastError=true, EntryPoint="WLANGetNetworkTypeInUse")]
		public static extern WLAN_STATUS WLANGetNetworkTypeInUse(ref int ptintNetType);

			#endregion

			#region Function to Set Network Type in Use
		[DllImportAttribute(STR_WLAN_DLL_NAME, CharSet=CharSet.Auto,SetLastError=true, EntryPoint="WLANSetNetworkTypeInUse")]
		public static extern WLAN_STATUS WLANSetNetworkTypeInUse(ref int ptintNetType);

			#endregion

			#region Function to Get Signal Strength
		[DllImportAttribute(STR_WLAN_DLL_NAME, CharSet=CharSet.Auto,SetLastError=true, EntryPoint="WLANGetSignalStrength")]
		public static extern WLAN_STATUS WLANGetSignalStrength(ref int ptintRssi);

			#endregion

			#region Function to Get Number of Antennas supported
		[DllImportAttribute(STR_WLAN_DLL_NAME, CharSet=CharSet.Auto,SetLastError=true, EntryPoint="WLANGetNumberOfAntennas")]
		public static extern WLAN_STATUS WLANGetNumberOfAntennas(ref uint ptuintRssi);

			#endregion

			#region Function to Get Desired Rates
		[DllImportAttribute(STR_WLAN_DLL_NAME, CharSet=CharSet.Auto,SetLastError=true, EntryPoint="WLANGetDesiredRates")]
		public static extern WLAN_STATUS WLANGetDesiredRates([MarshalAs( UnmanagedType.AnsiBStr )]ref string strBitRates);

			#endregion

			#region Function to Disassociate from AP
		/// <summary>
		/// Takes no arguments, so it acts on whatever association the native library currently
		/// holds for the opened adapter.
		/// </summary>
		[DllImportAttribute(STR_WLAN_DLL_NAME, CharSet=CharSet.Auto,SetLastError=true, EntryPoint="WLANDisassociate")]
		public static extern WLAN_STATUS WLANDisassociate();

			#endregion

			#region Function to Get Transmit Power Level
		[DllImportAttribute(STR_WLAN_DLL_NAME, CharSet=CharSet.Auto,SetLastError=true, EntryPoint="WLANGetTxPowerLevel")]
		public static extern WLAN_STATUS WLANGetTxPowerLevel(ref uint ptuintTxPower);

			#endregion

			#region Function to Set Transmit Power Level

		[DllImportAttribute(STR_WLAN_DLL_NAME, CharSet=CharSet.Auto,SetLastError=true, EntryPoint="WLANSetTxPowerLevel")]
		public static extern WLAN_STATUS WLANSetTxPowerLevel(ref uint ptuintTxPower);

			#endregion

			#region Function to Get Network Mode

		[DllImportAttribute(STR_WLAN_DLL_NAME, CharSet=CharSet.Auto,SetLastError=true, EntryPoint="WLANGetNetworkMode")]
		public static extern WLAN_STATUS WLANGetNetworkMode(ref int ptuintNetworkMode);

			#endregion

			#region Function to Set Network Mode

		[DllImportAttribute(STR_WLAN_DLL_NAME, CharSet=CharSet.Auto,SetLastError=true, EntryPoint="WLANSetNetworkMode")]
		public static extern WLAN_STATUS WLANSetNetworkMode(ref int ptuintNetworkMode);

			#endregion

			#region Function to Get Configuration Params

		/// <summary>
		/// The only value exchanged through this binding is a single 4-byte integer, the channel,
		/// passed by pointer. The matching setter below uses the same shape.
		/// </summary>
		[DllImportAttribute(STR_WLAN_DLL_NAME, CharSet=CharSet.Auto,SetLastError=true, EntryPoint="WLANGetConfiguration")]
		public static extern WLAN_STATUS WLANGetConfiguration(ref int intChannel);

			#endregion

			#region Function to Set Configuration Params

		[DllImportAttribute(STR_WLAN_DLL_NAME, CharSet=CharSet.Auto,SetLastError=true, EntryPoint="WLANSetConfiguration")]
		public static extern WLAN_STATUS WLANSetConfiguration(ref int intChannel);

			#endregion

			#region Function to Get Authentication Type

		[DllImportAttribute(STR_WLAN_DLL_NAME, CharSet=CharSet.Auto,SetLastError=true, EntryPoint="WLANGetAuthMode")]
		public static extern WLAN_STATUS WLANGetAuthMode(ref int ptintAuthMode);

			#endregion

			#region Function to Set Authentication Type

		[DllImportAttribute(STR_WLAN_DLL_NAME, CharSet=CharSet.Auto,SetLastError=true, EntryPoint="WLANSetAuthMode")]
		public static extern WLAN_STATUS WLANSetAuthMode(ref int ptintAuthMode);

			#endregion

			#region Function to Set WEP Key

		/// <summary>
		/// strKey and intIndex go in by value. The authentication mode and WEP status go by
		/// pointer, so the native side can update them. The final bool is marshaled as a 4-byte
		/// Win32 BOOL, with true as 1 and false as 0.
		/// </summary>
		[DllImportAttribute(STR_WLAN_DLL_NAME, CharSet=CharSet.Auto, SetLastError=true, EntryPoint="WLANSetWEPKey")]
		public static extern WLAN_STATUS WLANSetWEPKey([MarshalAs(UnmanagedType.LPStr)] string strKey, int intIndex, ref int intAuthMode, ref int bwepStatus, bool intKeyType);

			#endregion

			#region Function to Remove Wep Key

		/// <summary>
		/// The key index goes by pointer here, unlike the by-value index in WLANSetWEPKey, so the
		/// caller must pass a variable rather than a literal.
		/// </summary>
		[DllImportAttribute(STR_WLAN_DLL_NAME, CharSet=CharSet.Auto,SetLastError=true, EntryPoint="WLANRemoveWEPKey")]
		public static extern WLAN_STATUS WLANRemoveWEPKey(ref int intIndex);

			#endregion

			#region Function to Set WEP Status

		[DllImportAttribute(STR_WLAN_DLL_NAME, CharSet=CharSet.Auto, SetLastError=true, EntryPoint="WLANSetWEPStatus")]
		public static extern WLAN_STATUS WLANSetWEPStatus(ref int intAuthMode);

			#endregion

			#region Function to Get WEP Status

		/// <summary>
		/// Reads the WEP state into a 4-byte integer through a pointer. The value the caller passes
		/// in is overwritten only if the native code writes it.
		/// </summary>
		[DllImportAttribute(STR_WLAN_DLL_NAME, CharSet=CharSet.Auto,SetLastError=true, EntryPoint="WLANGetWepStatus")]
		public static extern WLAN_STATUS WLANGetWepStatus(ref int intStatus);

			#endregion               
	}
}
