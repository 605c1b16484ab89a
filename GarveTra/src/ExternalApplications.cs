/*
 * Numbered kinds of external application that may be offered for upgrade, starting at 1.
 */
namespace GarveTra
{
	/// <summary>
	/// Defines the types of external applications that the system can allow for upgradation.
	/// </summary>
	public enum ExternalApplications
	{
		VPN = 1,
		
		Intranet = 2,
		
		Web = 3,
		
		IM = 4,
		
		Email = 5,
		
		Custom = 6
	}
}
