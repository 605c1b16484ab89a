/*
 * The Windows RAS API (rasapi32.dll, ANSI entry points) as the Ras folder and the dial-up callers
 * use it: devices, active connections, change notification, phone-book entries, dialling with a
 * progress callback (notifier type 1), hang-up, statistics and error texts. Every call returns a
 * RAS error code, 0 for success; RasCheck turns a failure into a RasException.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;

namespace GallaRia.DotNet.Safari.Management.Ras
{
	public class Ras
	{
		/// <summary>
		/// The RAS enumerators return this code when the array passed in is too small, and they
		/// write the needed byte count back through lpcb, so the caller can grow the array and call
		/// again.
		/// </summary>
		public const uint ERROR_BUFFER_TOO_SMALL = (uint)RasError.ERROR_BUFFER_TOO_SMALL;
		private const string RASAPI32 = "rasapi32.dll";

		/// <summary>
		/// The class holds only static members, so the private constructor keeps it from being
		/// created.
		/// </summary>
		private Ras()
		{
		}

		/// <summary>
		/// Zero returns quietly. Any other code becomes a RasException, whose message comes from
		/// GetErrorString.
		/// </summary>
		public static void RasCheck(uint uintErrorCode)
		{
			if (uintErrorCode != 0)
				throw new RasException(uintErrorCode);
		}

		/// <summary>
		/// Asks RAS for the text of the code in a 512-character buffer. If that lookup fails too,
		/// it returns a fallback such as "RAS error 623", so building a RasException never depends
		/// on the lookup working.
		/// </summary>
		public static string GetErrorString(uint uintErrorCode)
		{
			StringBuilder sbMessage = new StringBuilder(512);
			// Passing Capacity as the buffer size keeps RAS from writing more than the builder
			// holds.
			if (RasGetErrorString(uintErrorCode, sbMessage, sbMessage.Capacity) != 0)
				return "RAS error " + uintErrorCode;
			return sbMessage.ToString();
		}

		/// <summary>
		/// Before the call, the caller sets dwSize of the first element and puts the array's byte
		/// size in lpcb. On ERROR_BUFFER_TOO_SMALL, lpcb holds the size needed; on success,
		/// lpcDevices gives how many entries were filled.
		/// </summary>
		[DllImport(RASAPI32, EntryPoint = "RasEnumDevicesA", CharSet = CharSet.Ansi)]
		public static extern uint RasEnumDevices([In, Out] RASDEVINFO[] lpRasDevInfo, ref int lpcb, out int lpcDevices);

		/// <summary>
		/// Follows the same sizing rules as RasEnumDevices. Each returned hrasconn is the handle
		/// that the hang-up, statistics and notification calls take.
		/// </summary>
		[DllImport(RASAPI32, EntryPoint = "RasEnumConnectionsA", CharSet = CharSet.Ansi)]
		public static extern uint RasEnumConnections([In, Out] RASCONN[] lprasconn, ref int lpcb, out int lpcConnections);

		/// <summary>
		/// hEvent is signalled for the events chosen in dwFlags. The flags combine, so
		/// RASCN_Connection | RASCN_Disconnection is 0x3.
		/// </summary>
		[DllImport(RASAPI32, EntryPoint = "RasConnectionNotificationA", CharSet = CharSet.Ansi)]
		public static extern uint RasConnectionNotification(IntPtr hrasconn, IntPtr hEvent, RASNOTIFICATION dwFlags);

		/// <summary>
		/// dwEntryInfoSize must match the marshalled size of the RASENTRY passed in, because RAS
		/// reads the structure by that size.
		/// </summary>
		[DllImport(RASAPI32, EntryPoint = "RasSetEntryPropertiesA", CharSet = CharSet.Ansi)]
		internal static extern uint RasSetEntryProperties(string lpszPhonebook, string lpszEntry, ref RASENTRY lpRasEntry,
			int dwEntryInfoSize, IntPtr lpbDeviceInfo, int dwDeviceInfoSize);

		[DllImport(RASAPI32, EntryPoint = "RasDeleteEntryA", CharSet = CharSet.Ansi)]
		internal static extern uint RasDeleteEntry(string lpszPhonebook, string lpszEntry);

		/// <summary>
		/// With notifier type 1, native code calls the callback after RasDial has returned. The
		/// caller must keep the delegate referenced until the dial ends, because the garbage
		/// collector does not see the native use. The handle written to lphRasConn is the one
		/// RasHangUp takes.
		/// </summary>
		[DllImport(RASAPI32, EntryPoint = "RasDialA", CharSet = CharSet.Ansi)]
		internal static extern uint RasDial(IntPtr lpRasDialExtensions, string lpszPhonebook, ref RASDIALPARAMS lpRasDialParams,
			int dwNotifierType, RasDialFunc1 lpvNotifier, out IntPtr lphRasConn);

		/// <summary>
		/// Takes a handle from RasDial or RasEnumConnections.
		/// </summary>
		[DllImport(RASAPI32, EntryPoint = "RasHangUpA", CharSet = CharSet.Ansi)]
		internal static extern uint RasHangUp(IntPtr hrasconn);

		/// <summary>
		/// The call passes no strings, so no CharSet is set. RasStats is a reference type, and [In,
		/// Out] lets the native side fill it and have the values copied back.
		/// </summary>
		[DllImport(RASAPI32, EntryPoint = "RasGetConnectionStatistics")]
		internal static extern uint RasGetConnectionStatistics(IntPtr hrasconn, [In, Out] RasStats lpStatistics);

		[DllImport(RASAPI32, EntryPoint = "RasGetErrorStringA", CharSet = CharSet.Ansi)]
		internal static extern uint RasGetErrorString(uint uErrorValue, StringBuilder lpszErrorString, int cBufSize);
	}

	/// <summary>
	/// Keeps the raw code beside the message so callers can test it, for example against RasError
	/// values.
	/// </summary>
	public class RasException : Exception
	{
		private uint m_uintErrorCode;

		public RasException(uint uintErrorCode) : base(Ras.GetErrorString(uintErrorCode))
		{
			m_uintErrorCode = uintErrorCode;
		}

		public uint ErrorCode
		{
			get { return m_uintErrorCode; }
		}
	}

	/// <summary>
	/// Lists only the codes the callers test by name; any other code stays a plain uint.
	/// </summary>
	public enum RasError : uint
	{
		ERROR_BUFFER_TOO_SMALL = 603,
		ERROR_CANNOT_FIND_PHONEBOOK_ENTRY = 623
	}

	/// <summary>
	/// Bit flags for the dwFlags of RasConnectionNotification.
	/// </summary>
	[Flags]
	public enum RASNOTIFICATION : uint
	{
		RASCN_Connection = 0x1,
		RASCN_Disconnection = 0x2
	}

	/// <summary>
	/// A plain enum, not flags: it holds one value for each reported event.
	/// </summary>
	public enum RasNotification
	{
		Connection,
		Disconnection
	}

	public delegate void RasNotifyEventHandler(object sender, RasNotifyEventArgs e);

	/// <summary>
	/// States a dial passes through, as RasDial reports them; callers compare their names.
	/// </summary>
	public enum RASCONNSTATE
	{
		/// <summary>
		/// The values count up from 0. The interactive group starts at 0x1000, so
		/// RASCS_RetryAuthentication is 0x1001. The final states start at 0x2000, so
		/// RASCS_Disconnected is 0x2001.
		/// </summary>
		RASCS_OpenPort = 0,
		RASCS_PortOpened,
		RASCS_ConnectDevice,
		RASCS_DeviceConnected,
		RASCS_AllDevicesConnected,
		RASCS_Authenticate,
		RASCS_AuthNotify,
		RASCS_AuthRetry,
		RASCS_AuthCallback,
		RASCS_AuthChangePassword,
		RASCS_AuthProject,
		RASCS_AuthLinkSpeed,
		RASCS_AuthAck,
		RASCS_ReAuthenticate,
		RASCS_Authenticated,
		RASCS_PrepareForCallback,
		RASCS_WaitForModemReset,
		RASCS_WaitForCallback,
		RASCS_Projected,
		RASCS_StartAuthentication,
		RASCS_CallbackComplete,
		RASCS_LogonNetwork,
		RASCS_SubEntryConnected,
		RASCS_SubEntryDisconnected,
		RASCS_Interactive = 0x1000,
		RASCS_RetryAuthentication,
		RASCS_CallbackSetByCaller,
		RASCS_PasswordExpired,
		RASCS_InvokeEapUI,
		RASCS_Connected = 0x2000,
		RASCS_Disconnected
	}

	/// <summary>
	/// The type-1 notifier receives the connection handle, the message, the state reached, the
	/// error for that state (0 when there is none) and an extended error.
	/// </summary>
	internal delegate void RasDialFunc1(IntPtr hrasconn, uint unMsg, RASCONNSTATE rascs, uint dwError, uint dwExtendedError);

	[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
	public struct RASDEVINFO
	{
		/// <summary>
		/// Must be set to the marshalled size of the struct before the array goes to
		/// RasEnumDevices.
		/// </summary>
		public int dwSize;
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 17)]
		public string szDeviceType;
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 129)]
		public string szDeviceName;
	}

	[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
	public struct RASCONN
	{
		/// <summary>
		/// Set by the caller to the marshalled size, as for RASDEVINFO.
		/// </summary>
		public int dwSize;
		public IntPtr hrasconn;
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 257)]
		public string szEntryName;
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 17)]
		public string szDeviceType;
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 129)]
		public string szDeviceName;
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
		public string szPhonebook;
		public int dwSubEntry;
	}

	[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
	internal struct RASDIALPARAMS
	{
		/// <summary>
		/// Must be the marshalled size of this struct before RasDial is called.
		/// </summary>
		public int dwSize;
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 257)]
		public string szEntryName;
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 129)]
		public string szPhoneNumber;
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 129)]
		public string szCallbackNumber;
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 257)]
		public string szUserName;
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 257)]
		public string szPassword;
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 16)]
		public string szDomain;
		public int dwSubEntry;
		/// <summary>
		/// Declared as IntPtr, so its width follows the process.
		/// </summary>
		public IntPtr dwCallbackId;
	}

	/// <summary>
	/// RASENTRYA up to the Windows XP fields; an IP address (RASIPADDR) is four bytes.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
	internal struct RASENTRY
	{
		/// <summary>
		/// RAS reads this size to tell which layout it was given, so adding or removing fields
		/// changes which version of the struct RAS sees.
		/// </summary>
		public int dwSize;
		public int dwfOptions;
		public int dwCountryID;
		public int dwCountryCode;
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 11)]
		public string szAreaCode;
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 129)]
		public string szLocalPhoneNumber;
		public int dwAlternateOffset;
		public int ipaddr;
		public int ipaddrDns;
		public int ipaddrDnsAlt;
		public int ipaddrWins;
		public int ipaddrWinsAlt;
		public int dwFrameSize;
		public int dwfNetProtocols;
		public int dwFramingProtocol;
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
		public string szScript;
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
		public string szAutodialDll;
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
		public string szAutodialFunc;
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 17)]
		public string szDeviceType;
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 129)]
		public string szDeviceName;
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 33)]
		public string szX25PadType;
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 201)]
		public string szX25Address;
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 201)]
		public string szX25Facilities;
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 201)]
		public string szX25UserData;
		public int dwChannels;
		public int dwReserved1;
		public int dwReserved2;
		public int dwSubEntries;
		public int dwDialMode;
		public int dwDialExtraPercent;
		public int dwDialExtraSampleSeconds;
		public int dwHangUpExtraPercent;
		public int dwHangUpExtraSampleSeconds;
		public int dwIdleDisconnectSeconds;
		public int dwType;
		public int dwEncryptionType;
		public int dwCustomAuthKey;
		/// <summary>
		/// A Guid marshals inline as 16 bytes.
		/// </summary>
		public Guid guidId;
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
		public string szCustomDialDll;
		public int dwVpnStrategy;
		public int dwfOptions2;
		public int dwfOptions3;
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
		public string szDnsSuffix;
		public int dwTcpWindowSize;
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
		public string szPrerequisitePbk;
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 257)]
		public string szPrerequisiteEntry;
		public int dwRedialCount;
		public int dwRedialPause;
	}
}
