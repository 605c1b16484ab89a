/*
 * Bearer names of the connection profiles. Each is the string a device wrapper returns as its
 * Bearer and the key under which ProfilesManager keeps that bearer's profiles, so callers compare
 * them with Device.Bearer and pass them to getDevWrapper, IsProfileAvailable and getStdProfile.
 */
namespace GallaRia.DotNet.Safari.GUI
{
	public class ProfileDetails
	{
		public const string GPRS = "GPRS";
		public const string UMTS = "UMTS";
		public const string WLAN = "WLAN";
		public const string LAN = "LAN";
		public const string DIALUP = "DIALUP";
	}
}
