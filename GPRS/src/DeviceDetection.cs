/*
 * Binds the port enumeration of DeviceDetection.dll: the modem cards present, each as a DeviceInfo
 * record (description, driver key, hardware ID, maker, port name), or the virtual ports of one
 * maker's card. 0 and 259 mean the list is there.
 */
using System;
using System.Runtime.InteropServices;

namespace GPRS
{
	class DeviceDetection
	{
		/// <summary>
		/// intMode 0 lists every card, 2 the virtual ports of the card of strManufacturer. The
		/// records stay owned by the library until the next call.
		/// </summary>
		[DllImport("DeviceDetection.dll")]
		public static extern int EnumDevices(out IntPtr ptrDevInfo, bool blnPresent, int intMode, ref int intCount, string strManufacturer);
	}
}
