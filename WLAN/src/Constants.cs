/*
 * Size limits used with IP Helper structures, such as description and physical-address lengths.
 */
namespace WLAN
{
	#region Constants
	/// <summary>
	/// Size constants used with the IP Helper structures
	/// </summary>
	public class Constants
	{
		public const int MAXLEN_PHYSADDR = 8;
		public const int MAXLEN_IFDESCR	= 256;
		public const int MAX_INTERFACE_NAME_LEN = 256;
	}
	#endregion

}
