/*
 * One network a plug-in can list (an operator, an access point, the wired network); plug-ins
 * derive their own kinds from it.
 */
namespace GallaRia.DotNet.Safari.Management
{
	public class BearerNetwork
	{
		public string LongName = "";
		public string ShortName = "";
		public NetworkStatus Status = NetworkStatus.Unknown;
	}
}
