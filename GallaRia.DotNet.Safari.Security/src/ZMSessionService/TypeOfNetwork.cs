/*
 * Lists network kinds in the XML namespace of the session-log service; EndSessionData uses the
 * value to choose between synchronous and asynchronous sending.
 */
namespace GallaRia.DotNet.Safari.Security.ZMSessionService
{
	using System.Xml.Serialization;

	[XmlType(Namespace = "http://www.sessionlogs.example")]
	public enum TypeOfNetwork : int
	{
		None = 0,
		Lan = 1,
		Wlan = 2,
		Dialup = 3,
		Gprs = 4,
		Umts = 5,
	}
}
