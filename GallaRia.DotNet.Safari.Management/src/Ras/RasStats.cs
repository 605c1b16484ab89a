/*
 * Statistics of a RAS connection (RAS_STATS): byte and frame counters since the dial, link speed
 * in bits per second and connection time in milliseconds.
 */
using System.Runtime.InteropServices;

namespace GallaRia.DotNet.Safari.Management.Ras
{
	[StructLayout(LayoutKind.Sequential)]
	public class RasStats
	{
		public uint dwSize = (uint)Marshal.SizeOf(typeof(RasStats));
		public uint dwBytesXmited;
		public uint dwBytesRcved;
		public uint dwFramesXmited;
		public uint dwFramesRcved;
		public uint dwCrcErr;
		public uint dwTimeoutErr;
		public uint dwAlignmentErr;
		public uint dwHardwareOverrunErr;
		public uint dwFramingErr;
		public uint dwBufferOverrunErr;
		public uint dwCompressionRatioIn;
		public uint dwCompressionRatioOut;
		public uint dwBps;
		public uint dwConnectDuration;
	}
}
