/*
 * Declares the vendor wireless DLL's entry points, the kernel32 SetEnvironmentVariable import and
 * a MAC-address formatter. Vendor calls report success as a bool. The adapter and scan lists come
 * back as unmanaged pointers through out parameters, and callers read them with marshalling
 * helpers. The runtime locates the DLL by name only when one of its entry points is first called.
 * Any change to the process environment that affects the search path must therefore happen before
 * that first call.
 */
using System;
using System.Runtime.InteropServices;
using Microsoft.Win32;
using WLAN;


namespace WLAN
{
	#region Constants, Enums and Structures
	internal class INTEL_CALEXICO
	{
		public const string STR_PATH = "PATH";
		public const string STR_WLAN_DLL_FOLDER = "WRAPPI";
		/// <summary>
		/// Every vendor DllImport below takes this constant, so changing it here retargets all of
		/// them at once.
		/// </summary>
		public const string STR_WLAN_DLL_NAME = "ZM014.dll";

        #region DLL Exports
        /// <summary>
        /// The out pointer refers to unmanaged memory owned by the DLL; it has to be read with
        /// Marshal or MarshalPtr, not used as a managed object.
        /// </summary>
        [DllImport(STR_WLAN_DLL_NAME, EntryPoint = "EnumerateDevices", SetLastError = true, CharSet = CharSet.Auto, CallingConvention = CallingConvention.StdCall)]
		public static extern bool EnumerateDevices(out IntPtr ppDeviceList);

		[DllImport(STR_WLAN_DLL_NAME, EntryPoint = "GetAPList", SetLastError = true, CharSet = CharSet.Auto, CallingConvention = CallingConvention.StdCall)]
		public static extern bool GetAPList(out IntPtr pScanList);

		[DllImport(STR_WLAN_DLL_NAME, EntryPoint = "SetProfile", SetLastError = true, CharSet = CharSet.Auto, CallingConvention = CallingConvention.StdCall)]
		public static extern bool SetProfile(INTEL_WLAN_PROFILE IntelWlanProfile);

		/// <summary>
		/// Passed by ref so the driver fills the caller's struct in place; the caller reads the
		/// fields only after a true return.
		/// </summary>
		[DllImport(STR_WLAN_DLL_NAME, EntryPoint = "GetSignalStrength", SetLastError = true, CharSet = CharSet.Auto, CallingConvention = CallingConvention.StdCall)]
		public static extern bool GetSignalStrength(ref INTEL_SIGNAL_PARAMETERS sigParameters);

		/// <summary>
		/// By ref for the same reason; the struct carries inline arrays of fixed length that the
		/// driver writes into.
		/// </summary>
		[DllImport(STR_WLAN_DLL_NAME, EntryPoint = "GetPackets", SetLastError = true, CharSet = CharSet.Auto, CallingConvention = CallingConvention.StdCall)]
		public static extern bool GetPackets(ref INTEL_TX_RX_STATS PacketStatistics);

		[DllImport(STR_WLAN_DLL_NAME, EntryPoint = "GetWlanProfiles", SetLastError = true, CharSet = CharSet.Auto, CallingConvention = CallingConvention.StdCall)]
		public static extern string GetWlanProfiles();

		[DllImport(STR_WLAN_DLL_NAME, EntryPoint = "GetAssociatedAP", SetLastError = true, CharSet = CharSet.Auto, CallingConvention = CallingConvention.StdCall)]
		public static extern string GetAssociatedAP();

		[DllImport(STR_WLAN_DLL_NAME, EntryPoint = "SetAssociatedAP", SetLastError = true, CharSet = CharSet.Auto, CallingConvention = CallingConvention.StdCall)]
		public static extern bool SetAssociatedAP(string ProfileNameToActivate);

		/// <summary>
		/// The mode is passed by reference, so the driver can write a value back into the caller's
		/// variable.
		/// </summary>
		[DllImport(STR_WLAN_DLL_NAME, EntryPoint = "SetPowerMode", SetLastError = true, CharSet = CharSet.Auto, CallingConvention = CallingConvention.StdCall)]
		public static extern bool SetPowerMode(ref int PowerMode);

		[DllImport(STR_WLAN_DLL_NAME, EntryPoint = "GetPowerMode", SetLastError = true, CharSet = CharSet.Auto, CallingConvention = CallingConvention.StdCall)]
		public static extern bool GetPowerMode();

		[DllImport(STR_WLAN_DLL_NAME, EntryPoint = "SetAdapterMode", SetLastError = true, CharSet = CharSet.Auto, CallingConvention = CallingConvention.StdCall)]
		public static extern bool SetAdapterMode(ref int AdapterMode);

		[DllImport(STR_WLAN_DLL_NAME, EntryPoint = "GetAdapterMode", SetLastError = true, CharSet = CharSet.Auto, CallingConvention = CallingConvention.StdCall)]
		public static extern bool GetAdapterMode();

		[DllImport(STR_WLAN_DLL_NAME, EntryPoint="GetAssociatedProfile", CharSet=CharSet.Auto, SetLastError = true, CallingConvention = CallingConvention.StdCall)]
		public static extern  bool GetAssociatedProfile([MarshalAs(UnmanagedType.LPTStr)]System.Text.StringBuilder currentProfile);

		[DllImport(STR_WLAN_DLL_NAME, EntryPoint="GetProfileInformation", CharSet=CharSet.Auto, SetLastError = true, CallingConvention = CallingConvention.StdCall)]
		public static extern string GetProfileInformation(string ProfileName);

		/// <summary>
		/// AnsiBStr makes the runtime pass each string as an ANSI BSTR; the two ref parameters are
		/// converted back to managed strings after the call.
		/// </summary>
		[DllImport(STR_WLAN_DLL_NAME, EntryPoint="GetVersionNumber", CharSet=CharSet.Auto, SetLastError = true, CallingConvention = CallingConvention.StdCall)]
		public static extern bool GetVersionNumber([MarshalAs(UnmanagedType.AnsiBStr)]string lpDesc, [MarshalAs(UnmanagedType.AnsiBStr)]ref string lpVersionNumber, [MarshalAs(UnmanagedType.AnsiBStr)]ref string szVendor);

		[DllImport(STR_WLAN_DLL_NAME, EntryPoint="WLANDisassociate", CharSet=CharSet.Auto, SetLastError = true, CallingConvention = CallingConvention.StdCall)]
		public static extern bool WLANDisassociate(string ProfileName);

		/// <summary>
		/// CharSet.Auto selects the wide-character export on Unicode Windows, so names and values
		/// are passed as UTF-16.
		/// </summary>
		[DllImport("Kernel32.dll", EntryPoint="SetEnvironmentVariable", CharSet=CharSet.Auto, SetLastError=true, CallingConvention=CallingConvention.StdCall)]
		public static extern bool SetEnvironmentVariable(string strName, string strValue);
		#endregion

		/// <summary>
		/// Each byte is rendered as two lowercase hex digits followed by a colon, and the trailing
		/// colon is then removed, e.g. {0x00, 0x1B, 0xA3} becomes "00:1b:a3".
		/// </summary>
		public static string ParseMACAddress(byte[] arrData) 
        {
            string strMACAddress = "";
            for (int intByteCounter = 0; intByteCounter < arrData.Length; intByteCounter++) 
            {
                strMACAddress += Convert.ToString(arrData[intByteCounter], 16).PadLeft(2, '0') + ":";
            }
            // An empty array leaves the string empty, and this guard then skips the Substring that
            // would otherwise be given a negative length.
            if(strMACAddress.Length>1) 
			{
				strMACAddress = strMACAddress.Substring(0, strMACAddress.Length-1);
			}
            return  strMACAddress;
        }
    }
	#endregion
}
