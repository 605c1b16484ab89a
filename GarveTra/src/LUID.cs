using System.Runtime.InteropServices;

namespace GarveTra 
{
	/// <summary>
	/// A LUID is a logical unit number, Windows NT treats an LUID as a 64-bit integer.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Pack=1)]
	internal struct LUID
	{
		/// <summary>
		/// Low 32 bits of Luid
		/// </summary>
		public int LowPart;
		/// <summary>
		/// High 32 bits of Luid
		/// </summary>
		public int HighPart;
	}
}
