/*
 * Declares a callback delegate taking an int indication, and two structs that mirror 802.11
 * configuration and statistics records. Their fields are private with no accessors, so they carry
 * only memory layout. That layout follows sequential field order with natural alignment.
 */
using System;

namespace WLAN
{
	#region Generic Constants, Enums, Structures and Callback Delegates
	#region Callback delegates
	public delegate void DeviceIndicationDelegate(int intIndication);
	#endregion

	#region Structures
	#region DOT_11_CONFIGURATION structure
	/// <summary>
	/// Four UInt32 fields occupy 16 bytes, so the embedded FH configuration begins at offset 16.
	/// </summary>
	internal struct DOT_11_CONFIGURATION
	{
		private UInt32 uintLength;
		private UInt32 uintBeaconPeriod;
		private UInt32 uintATIMWindow;
		private UInt32 uintDSConfig;
		private NDIS_802_11_CONFIGURATION_FH FHConfig;
	}
	#endregion
	#endregion
	#endregion

	#region Windows DDK constants, enums and structures
	#region Structures
	#region DOT_11_STATS structure
	/// <summary>
	/// Natural alignment places the first Int64 at offset 8, leaving four padding bytes after
	/// intLength; the twelve counters make the total 8 + 96 = 104 bytes.
	/// </summary>
	internal struct DOT_11_STATS
	{
		private int intLength;
		private Int64 intTransmittedFragmentCount;
		private Int64 intMulticastTransmittedFrameCount;
		private Int64 intFailedCount;
		private Int64 intRetryCount;
		private Int64 intMultipleRetryCount;
		private Int64 intRTSSuccessCount;
		private Int64 intRTSFailureCount;
		private Int64 intACKFailureCount;
		private Int64 intFrameDuplicateCount;
		private Int64 intReceivedFragmentCount;
		private Int64 intMulticastReceivedFrameCount;
		private Int64 intFCSErrorCount;
	}
	#endregion
	#endregion
	#endregion
}
