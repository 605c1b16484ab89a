/*
 * Holds the network, domain and phone text for a profile session, each starting as an empty
 * string.
 */
namespace GallaRia.DotNet.Safari.Management
{
	/// <summary>
	/// Summary description for ProfileSessionDetails.
	/// </summary>
	public class ProfileSessionDetails
	{
		public string Network;
		public string Domain;
		public string Phone;

		public ProfileSessionDetails()
		{
			Network = Domain = Phone = "";
		}
	}
}
