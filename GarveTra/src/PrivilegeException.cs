using System;

namespace GarveTra
{
	/// <summary>
	/// Exception thrown if there were problem setting priviledges.
	/// </summary>
	public class PrivilegeException:Exception
	{
		/// <summary>
		/// Constructor
		/// </summary>
		public PrivilegeException():base()
		{
		}
		
		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="message">message to initialize exception</param>
		public PrivilegeException(string message):base(message)
		{
		}
	}
}
