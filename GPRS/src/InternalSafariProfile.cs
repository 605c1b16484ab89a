/*
 * Mirrors a native profile record field by field so it can be passed to unmanaged code; sequential
 * layout keeps the fields in declared order, strings are copied into fixed-size inline character
 * buffers, and bool fields use the default four-byte Windows BOOL form.
 */
using System.Runtime.InteropServices;

namespace GPRS
{
	[StructLayout(LayoutKind.Sequential)]
	internal struct InternalSafariProfile
	{
		public uint uintSizeStruct;

		/// <summary>
		/// ByValTStr reserves SizeConst characters inline, one of them the terminating null, so a
		/// label longer than 30 characters is cut off when marshaled.
		/// </summary>
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst=31)]
		public string strLabel;

		[MarshalAs(UnmanagedType.ByValTStr, SizeConst=34)]
		public string strUserName;

		[MarshalAs(UnmanagedType.ByValTStr, SizeConst=34)]
		public string strPassword;

		[MarshalAs(UnmanagedType.ByValTStr, SizeConst=101)]
		public string strAccessPoint;

		public bool blnDataCompression;
		public bool blnHeaderCompression;
		public bool blnAutoActivation;

		/// <summary>
		/// Dynamic address
		/// </summary>
		public bool blnAutomaticIP;

		public uint uintWinsMode;
		public uint uintPDP;

		// QoS Parameters
		public uint uintReqPrecdence, uintReqDelay, uintReqReliability, uintReqPeakThroughPut, uintReqMeanThroughPut;
		public uint uintMinPrecedence, uintMinDelay, uintMinReliability, uintMinPeakThroughPut, uintMinMeanThroughPut;

		// DNS info
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst=16)]
		public string strPrimaryDNS;
		/// <summary>
		/// Sixteen characters fit a dotted IPv4 address of up to fifteen characters plus its
		/// terminator.
		/// </summary>
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst=16)]
		public string strSecondaryDNS;
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst=16)]
		public string strPrimaryWINS;
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst=16)]
		public string strSecondaryWINS;

		public bool blnReadOnly;
		public bool blnPromptPassword;

		// GSM Information
		public uint uintGSMMethod;
		public uint uintGSMSpeed;
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst=50)]
		public string strGSM_DialupName;
	}
}
