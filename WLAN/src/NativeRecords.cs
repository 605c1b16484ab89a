/*
 * Result codes and records of the wireless card libraries and of the IP Helper interface table.
 * WRAPI_NDIS_DEVICE and APLIST are classes because WLan fills existing instances with
 * Marshal.PtrToStructure(IntPtr, object); their strings belong to the caller, who frees them with
 * DestroyStructure.
 */
using System;
using System.Runtime.InteropServices;

namespace WLAN
{
	/// <summary>
	/// Result of every card call; 0 is success.
	/// </summary>
	public enum WLAN_STATUS
	{
		STATUS_SUCCESS = 0,
		STATUS_FAILURE = 1,
		STATUS_BUSY = 2
	}

	/// <summary>
	/// One network adapter from WLANEnumerateDevices: its device name and description.
	/// </summary>
	[StructLayout(LayoutKind.Sequential)]
	internal class WRAPI_NDIS_DEVICE
	{
		[MarshalAs(UnmanagedType.LPWStr)]
		public string ptstrDeviceName;
		[MarshalAs(UnmanagedType.LPWStr)]
		public string ptstrDeviceDescription;
	}

	/// <summary>
	/// One access point from WLANGetAPList.
	/// </summary>
	[StructLayout(LayoutKind.Sequential)]
	internal class APLIST
	{
		[MarshalAs(UnmanagedType.LPStr)]
		public string strMac_Addr;
		[MarshalAs(UnmanagedType.LPStr)]
		public string strSSID;
		public uint uintWEPEnabled;
	}

	/// <summary>
	/// One row of the IP Helper interface table (MIB_IFROW).
	/// </summary>
	[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
	internal struct MIB_IFROW
	{
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = Constants.MAX_INTERFACE_NAME_LEN)]
		public string wszName;
		public uint dwIndex;
		public uint dwType;
		public uint dwMtu;
		public uint dwSpeed;
		public uint dwPhysAddrLen;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = Constants.MAXLEN_PHYSADDR)]
		public byte[] bPhysAddr;
		public uint dwAdminStatus;
		public uint dwOperStatus;
		public uint dwLastChange;
		public uint dwInOctets;
		public uint dwInUcastPkts;
		public uint dwInNUcastPkts;
		public uint dwInDiscards;
		public uint dwInErrors;
		public uint dwInUnknownProtos;
		public uint dwOutOctets;
		public uint dwOutUcastPkts;
		public uint dwOutNUcastPkts;
		public uint dwOutDiscards;
		public uint dwOutErrors;
		public uint dwOutQLen;
		public uint dwDescrLen;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = Constants.MAXLEN_IFDESCR)]
		public byte[] bDescr;
	}

	/// <summary>
	/// Frequency-hopping part of an 802.11 configuration record (NDIS_802_11_CONFIGURATION_FH).
	/// </summary>
	internal struct NDIS_802_11_CONFIGURATION_FH
	{
		private UInt32 uintLength;
		private UInt32 uintHopPattern;
		private UInt32 uintHopSet;
		private UInt32 uintDwellTime;
	}

	/// <summary>
	/// Profile record of the Intel driver's SetProfile, which nothing calls; only its name is used.
	/// </summary>
	[StructLayout(LayoutKind.Sequential)]
	internal class INTEL_WLAN_PROFILE
	{
	}
}
