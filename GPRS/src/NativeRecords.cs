/*
 * Records the modem libraries hand back. They are classes with sequential layout because the
 * callers fill existing instances with Marshal.PtrToStructure(IntPtr, object) and pass
 * InternalCardInformation by reference for the library to fill.
 */
using System;
using System.Runtime.InteropServices;
using GallaRia.DotNet.Safari.Management;

namespace GPRS
{
	/// <summary>
	/// One card or port from DeviceDetection.EnumDevices; the strings are ANSI character pointers.
	/// </summary>
	[StructLayout(LayoutKind.Sequential)]
	internal class DeviceInfo
	{
		public IntPtr strDeviceDesc;
		public IntPtr strDriver;
		public IntPtr strHardwareID;
		public IntPtr strManufacturer;
		public IntPtr strPortName;
		public int HasVirtualPorts;
	}

	/// <summary>
	/// One operator from ListNetworks.
	/// </summary>
	[StructLayout(LayoutKind.Sequential)]
	internal class InternalNetSelection
	{
		public string strName;
		public string strAbvPLMN;
		public uint uintMCC;
		public uint uintMNC;
		public bool blnRegistered;
		public bool blnForbidden;
		public bool blnHome;
		public bool blnWeak;
	}

	/// <summary>
	/// One SIM phone-book entry from GetCurrentEntriesList.
	/// </summary>
	[StructLayout(LayoutKind.Sequential)]
	internal class InternalPBList
	{
		public IntPtr ptrName;
		public IntPtr ptrPhoneNo;
	}

	/// <summary>
	/// One unread message from GetUnreadList.
	/// </summary>
	[StructLayout(LayoutKind.Sequential)]
	internal class SMSList
	{
		public uint uintSMSNo;
		public IntPtr strMobileNo;
		public IntPtr strData;
	}

	/// <summary>
	/// The unread messages of the "GPRS+Wireless_LAN" card: one buffer holding the +CMGL listing.
	/// </summary>
	[StructLayout(LayoutKind.Sequential)]
	internal class SMSList2
	{
		public IntPtr strData;
	}

	/// <summary>
	/// Firmware revision and serial number (IMEI) from GetCardInfo.
	/// </summary>
	[StructLayout(LayoutKind.Sequential)]
	internal class InternalCardInformation
	{
		public IntPtr ptrRevisionId;
		public IntPtr ptrSerialId;
	}

	/// <summary>
	/// The port record of a device-change message (DEV_BROADCAST_PORT), after the header fields
	/// that BroadcastHeader reads.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
	internal class BroadcastPort
	{
		public int Size;
		public DetectDeviceType DevType;
		public int Reserved;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 256)]
		public char[] ptrDevName;
	}
}
