/*
 * Holds the process-wide EncryptAppData flag in a static field, so every caller reads and writes
 * the same value without an instance.
 */
using System.Xml;
using GallaRia.DotNet.Safari.Security;

namespace GarveTra
{
	/// <summary>
	/// Class AppData : Holds the application data settings.
	/// </summary>
	public class AppData
	{
		private static XmlDocument m_xdocData;
		private static string m_strPath;

		private static bool m_blnEncrypt;
		public static bool EncryptAppData
		{
			get{ return m_blnEncrypt;}
			set{m_blnEncrypt=value;}
		}
	}//End of AppData Class
}//End of Namespace
