using System.Runtime.InteropServices;

namespace GarveTra 
{
	/// <summary>
	/// An LUID and its attributes.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Pack=1)]
	internal struct LUID_AND_ATTRIBUTES
	{
		/// <summary>
		/// A locally unique identifier
		/// </summary>

		public LUID pLuid;
		
		/// <summary>
		/// Attributes
		/// </summary>
		public int Attributes;
	}
}
