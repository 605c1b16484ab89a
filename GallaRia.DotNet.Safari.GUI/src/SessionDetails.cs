/*
 * Defines string constants naming the application types a session can use, and a serializable
 * profile that holds network, phone and domain strings.
 */
namespace GallaRia.DotNet.Safari.GUI
{
	/// <summary>
	/// Apps class, Applications list for sessions
	/// </summary>
	public class SessionApps
	{
		/// <summary>
		/// VPN      : Virtual Private Network
		/// </summary>
		public const string VPN             ="VPN";
		/// <summary>
		/// WEB      : HTTP
		/// </summary> 
		public const string WEB             ="WEB";
		/// <summary>
		/// MMS      : Multimedia
		/// </summary>
		public const string MMS             ="MMS"; 
		/// <summary>
		/// Intranet : LAN
		/// </summary>
		public const string INTRANET        ="INTRANET"; 
		/// <summary>
		/// IM       : Instant messenger
		/// </summary>
		public const string IM              ="IM";
		/// <summary>
		/// Email    : POP Mail
		/// </summary>
		public const string EMAIL           ="EMAIL";
		/// <summary>
		/// Custom   : Bespoke application
		/// </summary>
		public const string CUSTOM          ="CUSTOM";
		/// <summary>
		/// Timeware : Activant Timeware application
		/// </summary>
		public const string ACTWEB          ="ACTWEB";
		/// <summary>
		/// Salesforce   : salesforce application
		/// </summary>
		public const string SALESFORCE      ="SALESFORCE";
	}

	/// <summary>
	/// Zafari session profile GUI data class
	/// </summary>
	[System.Serializable]
	public class GUISessionProfile
	{
		public string	Network;
		public string	Phone;
		public string	Domain;
		
		/// <summary>
		/// Calling Reset from the constructor means a new profile starts with empty strings rather
		/// than nulls.
		/// </summary>
		public GUISessionProfile()			{	Reset();		}
		/// <summary>
		/// The chained assignment sets all three fields to the empty string.
		/// </summary>
		public void Reset()					{	Network = Phone = Domain = "";	}
	}
}
