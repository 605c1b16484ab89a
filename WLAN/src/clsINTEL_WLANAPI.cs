/*
 * Enumerations and structs mirroring the vendor driver's data types, which are exchanged with the
 * DllImport functions in INTEL_CALEXICO. Some of these structs are filled in place through ref
 * parameters; others are read from pointers the driver returns. Layout must match the native
 * definitions field for field. Enum members take implicit values from 0 upward, so inserting or
 * reordering members changes the integers sent to and read from the driver.
 */
using System;
using System.Runtime.InteropServices;

using Microsoft.Win32;


namespace WLAN
{
	#region Constants, Enums and Structures

	#region Actual Constants, Structures and Enumerations

	#region INTEL_ADAPTER_TYPE enumeration
	/// <summary>
	/// Values run from 0 for eUnknownType to 4 for eShasta.
	/// </summary>
	internal enum INTEL_ADAPTER_TYPE
	{
		eUnknownType,
		eCalexico1,
		eCx2bg,
		eCx2abg,
		eShasta
	}
	#endregion

	#region INTEL_AUTHMODE enumeration
	/// <summary>
	/// eUnknownAuth is 0, so a zero-filled field reads as unknown.
	/// </summary>
	internal enum INTEL_AUTHMODE
	{
		eUnknownAuth,
		eOpen,
		eShared,
		eWpa,
		eWpa_Psk,
		eRsn,
		eRsn_Psk,
		eCcx
	}
	#endregion

	#region INTEL_AUTH_ALG enumeration
	/// <summary>
	/// Supported authentication methods for 802.1x network.
	/// </summary>
	internal enum INTEL_AUTH_ALG
	{
		/// <summary>
		/// eNoAuth is 0, so a zeroed field means no authentication method.
		/// </summary>
		eNoAuth,
		eMd5,
		eLeap,
		eTls,
		eTtls,
		ePeap,
		eEapSim,
		eEapFast
	}
	#endregion

	#region INTEL_AUTH_TUN_ALG enumeration
	/// <summary>
	/// Supported tunneled authentication methods for 802.1x network.
	/// </summary>
	internal enum INTEL_AUTH_TUN_ALG
	{
		eNoTun,
		eChapTun,
		eMd5Tun,
		eMsChapTun,
		eMsChapV2Tun,
		ePapTun,
		eGtcTun,
		eTlsTun
	}
	#endregion

	#region INTEL_DOT1X_CHALLENGE_TYPE enumeration
	/// <summary>
	/// Challenge type for certificate.
	/// Determines what happens on connection after certificate expires.
	/// </summary>
	internal enum INTEL_DOT1X_CHALLENGE_TYPE
	{
		eChallengeNone,
		eChallengeReenter,
		eChallengeImport
	}
	#endregion

	#region INTEL_DOT1X_CREDENTIAL_MODE enumeration
	/// <summary>
	/// Use single sign on or prompt user.
	/// Also, if in eCredPrompt, have 20 seconds to respond or fail.
	/// </summary>
	internal enum INTEL_DOT1X_CREDENTIAL_MODE
	{
		eCredSave,
		eCredPrompt,
		eCredSSO
	}
	#endregion

	#region INTEL_DOT1X_PASSWORD_MODE enumeration
	/// <summary>
	/// 802.1x allows several methods to request credentials
	/// </summary>
	internal enum INTEL_DOT1X_PASSWORD_MODE
	{
		ePasswordStatic,
		ePasswordOTP,
		ePasswordPin,
		ePasswordSmartCard,
		ePasswordSim,
		ePasswordGsm
	}
	#endregion


	#region INTEL_OPMODE enumeration
	internal enum INTEL_OPMODE
	{
		eUnknownMode,
		eBss,
		eIbss
	}
	#endregion

	#region INTEL_ALGORITHM enumeration
	internal enum INTEL_ALGORITHM
	{
		eUnknownAlg,
		eNoWep,
		eWep40bit,
		eWep104bit,
		eCkip40bit,
		eCkip104bit,
		eTkip,
		eCcmp
	}
	#endregion

	#region INTEL_USER_ALGORITHM enumeration
	internal enum INTEL_USER_ALGORITHM
	{
		eHexKey,
		ePassphrase
	}
	#endregion

	#region INTEL_BAND enumeration
	internal enum INTEL_BAND
	{
		eUnknownBand,
		e802_11a,
		e802_11b,
		e802_11g
	}
	#endregion
	
	#region INTEL_SIG_QUALITY enumeration
	/// <summary>
	/// Values rise from eUnknownQuality (0) to eExcellent (6), so a larger number means a better
	/// rating.
	/// </summary>
	public enum INTEL_SIG_QUALITY
	{
		eUnknownQuality,
		eOutOfRange,
		ePoor,
		eFair,
		eGood,
		eVeryGood,
		eExcellent
	}
	#endregion

	#region INTEL_EOU structure
	/// <summary>
	/// With the default Ansi character set, each char field marshals as a single byte.
	/// </summary>
	internal struct INTEL_EOU
	{
		private char ucProtocolVersion;
		private char EOUConfigStatus;
	}
	#endregion

	#region INTEL_RSSI structure
	internal struct INTEL_RSSI
	{
		public int iValue;
		public int iMin;
		public int iMax;
	}
	#endregion

	#region INTEL_SCAN_LIST_ENTRY structure
	/// <summary>
	/// Sequential layout: the 65-character SSID buffer and the 6-byte BSSID are inline, and each
	/// bool marshals as a 4-byte Win32 BOOL.
	/// </summary>
	internal struct INTEL_SCAN_LIST_ENTRY
	{
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst=65)]
		public string szSSID;

		[MarshalAs(UnmanagedType.ByValArray, SizeConst=6)]
		public byte[] btBSSID;

		public INTEL_BAND eBand;

		public INTEL_OPMODE eOpMode;

		/// <summary>
		/// Two bytes, signed, so negative readings keep their sign.
		/// </summary>
		public short sRssi;

		public bool bEncrypted;

		public int AuthLevel;

		public int UnicastEncryptionLevel;

		public int MulticastEncryptionLevel;

		public int CcxFeatures;

		public UInt16 usChannelId;

		public bool bStealth;

		public INTEL_EOU iEou;
	}
	#endregion

	#region INTEL_SCAN_LIST structure
	/// <summary>
	/// An int followed by a pointer; on 32-bit both are four bytes, so the pointer sits at offset
	/// 4.
	/// </summary>
	internal struct INTEL_SCAN_LIST
	{
		public int Count;
		public IntPtr network;
	}
	#endregion

	#region INTEL_SIGNAL_PARAMTERS structure
	/// <summary>
	/// Filled in place through GetSignalStrength; the RSSI struct is embedded inline as three ints.
	/// </summary>
	internal struct INTEL_SIGNAL_PARAMETERS
	{
		public INTEL_SIG_QUALITY eQuality;

		public INTEL_RSSI rssi;

		public int dwPercentMissedBeacons;

		public int dwPercentTxRetries;

		public int dwCrcErrors;
	}
	#endregion

	#region INTEL_ADAPTER_LIST_ENTRY structure
	/// <summary>
	/// Each string field occupies a fixed inline buffer of SizeConst characters, and the MAC
	/// address six raw bytes; the trailing bool is a 4-byte BOOL.
	/// </summary>
	internal struct INTEL_ADAPTER_LIST_ENTRY
	{
		public int hAdapter;

		[MarshalAs(UnmanagedType.ByValArray, SizeConst=6)]
		public byte[] ucMacAddress;

		[MarshalAs(UnmanagedType.ByValTStr, SizeConst=64)]
		public string szAdapterName;

		[MarshalAs(UnmanagedType.ByValTStr, SizeConst=64)]
		public string szAdapterDescription;

		[MarshalAs(UnmanagedType.ByValTStr, SizeConst=64)]
		public string szAdapterClsguid;

		[MarshalAs(UnmanagedType.ByValTStr, SizeConst=512)]
		public string szRegistryPath;

		[MarshalAs(UnmanagedType.ByValTStr, SizeConst=512)]
		public string szPnPId;

		public bool bPROSetEnabled;

		public INTEL_ADAPTER_TYPE eAdapterType;
	}
	#endregion
	
	#region INTEL_ADAPTER_LIST structure
	/// <summary>
	/// Same shape as the scan list: a count then a pointer at offset 4 on 32-bit.
	/// </summary>
	internal struct INTEL_ADAPTER_LIST
	{
		public int Count;
		public IntPtr adapter;
	}
	#endregion

	#region INTEL_PACKET_STATS structure
	/// <summary>
	/// Marshalled size is 3 + 16 + 1 + 16 = 36 ints, i.e. 144 bytes.
	/// </summary>
	internal struct INTEL_PACKET_STATS
	{
		public int dwTotalPackets;

		public int dwTotalBytes;

		public int dwDirectPackets;

		[MarshalAs(UnmanagedType.ByValArray, SizeConst=16)]
		public int[] dwDirectPacketsRate;

		public int dwNonDirectPackets;

		[MarshalAs(UnmanagedType.ByValArray, SizeConst=16)]
		public int[] dwNonDirectPacketsRate;
	}
	#endregion

	#region INTEL_TX_RX_STATS structure
	/// <summary>
	/// The 16-int rate array takes 64 bytes, followed by two 144-byte stats blocks, 352 bytes in
	/// all.
	/// </summary>
	internal struct INTEL_TX_RX_STATS
	{
		[MarshalAs(UnmanagedType.ByValArray, SizeConst=16)]
		public int[] Rate;	//in kilobits per second

		public INTEL_PACKET_STATS TxStats;
		public INTEL_PACKET_STATS RxStats;
	}
	#endregion
	#endregion
	#endregion

}
