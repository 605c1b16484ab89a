using System.Runtime.InteropServices;

namespace GarveTra 
{
	/// <summary>
	/// Contains information about a set of privileges for an access token.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Pack=1)]
	internal struct TOKEN_PRIVILEGES
	{
		/// <summary>
		/// Number of Privileges
		/// </summary>
		public int PrivilegeCount;

		/// <summary>
		/// A LUID describing each privilege, and an attribute value
		/// that indicates whether the privilege is currently enabled
		/// </summary>
		public LUID_AND_ATTRIBUTES Privileges;
	}
}
