/*
 * Link figures a plug-in reports through IConnection.ConnectionStatistics.
 */
namespace GallaRia.DotNet.Safari.Management
{
	public class ConnectionStats
	{
		public long SignalStrength;
		/// <summary>
		/// Signal as the card gives it (for WLAN the dBm reading), before scaling to bars.
		/// </summary>
		public long FullSignalStrength;
		public long BytesReceived;
		public long BytesSent;
		public long ConnectionDuration;
		public long LinkSpeed;
	}
}
