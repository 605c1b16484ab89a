/*
 * Shutdown choices; LogOff, ShutDown, Reboot and PowerOff take zero or positive values, while
 * Suspend and Hibernate take negative ones.
 */
namespace GarveTra
{
	/// <summary>
	/// Defines the shut down options
	/// </summary>
	public enum RestartOptions: int
	{
		LogOff = 0,
			
		PowerOff = 0x00000008,
			
		Reboot = 0x00000002,
		
		ShutDown = 0x00000001,
		
		Suspend =-1,
		
		Hibernate =-2
	}
}
