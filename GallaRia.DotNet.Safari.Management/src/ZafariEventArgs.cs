/*
 * Carries the values from one poll pass to event handlers: signal strength, byte counters, link
 * speed and any short messages retrieved. Each event fills only some of the fields.
 */
using System;
using GallaRia.DotNet.Safari.Bugs;
using GallaRia.DotNet.Safari.Modules;
namespace GallaRia.DotNet.Safari.Management
{
	/// <summary>
	/// Summary description for ZafariEventArgs.
	/// </summary>
	public class ZafariEventArgs : EventArgs
	{
		public long SignalStrength;
		public long BytesSent;
		public long BytesRecd;
		public long LinkSpeed;
		public long FullSignalStrength;
		public ShortMessage[] objShortMessages;
	}
}
