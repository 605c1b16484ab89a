/*
 * Keeps the standard connection profiles in StdProfiles.xml under ProfilesRootPath, one Profile
 * element per bearer naming a profile file path. A single shared instance comes from
 * getProfilesManager, and the parsed document sits in a static field that getStandardProfilesDoc
 * loads on first use. setStdProfile updates or adds a bearer's element and saves the file at once,
 * while getStdProfile reads the path back.
 */
using System.IO;
using System.Windows.Forms;
using System.Diagnostics;           //For Assertions
using System.Xml;
using System.Resources;

using GallaRia.DotNet.Safari.Security;

namespace GarveTra
{
	/// <summary>
	/// Summary description for ProfilesManager.
	/// </summary>
	public class ProfilesManager
	{

		#region Member Variables and Properties
		private static ProfilesManager m_objMgr;
		private static string m_strPath;
		
		private static XmlDocument m_xdocStdProfiles;
		
		private static bool m_blnInstance;
		/// <summary>
		/// Must be set before the first load or save, because Path.Combine throws
		/// ArgumentNullException on a null path.
		/// </summary>
		public static string ProfilesRootPath
		{
			get{return m_strPath;}
			set{m_strPath =value;}
		}
		#endregion

		#region Constructor and static method getProfileManager to implement Singleton


		/// <summary>
		/// Cannot create with instantiate. Significance : is to Call getProfilesManager() method
		/// </summary>
		private ProfilesManager(){}

		public static ProfilesManager getProfilesManager()
		{
            if(!m_blnInstance)
			{
				m_objMgr = new ProfilesManager();
				m_blnInstance = true;
			}
			return m_objMgr;
		}

		#endregion

		#region Standard Profile Related Members

		public void loadStandardProfiles()
		{
			string strFilePath =  Path.Combine(m_strPath,"StdProfiles.xml");
			// Replaces the cached document, so any unsaved change in memory is discarded.
			XmlDocument xdoc = new XmlDocument();
			xdoc.Load(strFilePath);
			m_xdocStdProfiles = xdoc;
		}

		public void saveStandardProfiles()
		{
			if(m_xdocStdProfiles != null)
				m_xdocStdProfiles.Save(Path.Combine(m_strPath,"StdProfiles.xml"));
		}
		
		public XmlDocument getStandardProfilesDoc()
		{
			if(m_xdocStdProfiles == null)
				loadStandardProfiles();
			return m_xdocStdProfiles;
		}

		//Find the Profile node of the bearer without building the XPath from the value
		private XmlNode findProfileNode(XmlDocument xdoc, string strBearer)
		{
			foreach (XmlNode xnode in xdoc.SelectNodes("//Profile"))
			{
				XmlAttribute xattr = xnode.Attributes["Bearer"];
				// A null bearer is matched as an empty attribute; the first match in document
				// order wins, and the comparison is case-sensitive.
				if (xattr != null && xattr.Value == (strBearer == null ? "" : strBearer))
					return xnode;
			}
			return null;
		}

		//Standard Profiles
		public void setStdProfile(string strBearer, string strProfile)
		{
			XmlDocument xdoc = getStandardProfilesDoc();
			// Nothing is recorded when the profile file does not exist on disk.
			if (!File.Exists(strProfile)) return;

			XmlNode xnode = findProfileNode(xdoc, strBearer);
			if(xnode != null)
			{
				xnode.Attributes["Bearer"].Value=strBearer;
				xnode.Attributes["Path"].Value = strProfile;
				saveStandardProfiles();
			}
			else
			{
				XmlElement xProfile = xdoc.CreateElement("Profile");
				xProfile.SetAttribute("Bearer",strBearer);
				xProfile.SetAttribute("Path",strProfile );
				// New profiles go directly under the document root.
				xdoc.DocumentElement.AppendChild(xProfile);
				saveStandardProfiles();
			}
		}
		//Get the Standard Profile
		public string getStdProfile(string strBearer)
		{
			// Returns an empty string when no profile matches the bearer.
			string strProfile = "";
			XmlDocument xdoc = getStandardProfilesDoc();

			try
			{
				XmlNode xnode = findProfileNode(xdoc, strBearer);
				if (xnode != null) 
					strProfile = xnode.Attributes["Path"].Value.ToString();
				
			}
			catch
			{throw ;}

			return strProfile;
		}

		#endregion

	}
}
