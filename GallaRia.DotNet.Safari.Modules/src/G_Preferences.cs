/*
 * Loads and saves two preference sets as XML files in a folder chosen by the caller. Preferences
 * combines general and power-management settings and falls back to defaults when its file cannot
 * be read. ToolkitPreferences first reads its file as plain XML; if that fails, it decrypts the
 * file through SecurityHandler and reads it again. The static EncryptPreferences flag decides
 * whether each save encrypts the written file, and a load with the flag set saves straight back.
 */
using System;
using System.Xml;
using System.IO;
using System.Text;
using System.Xml.Serialization;

namespace GallaRia.DotNet.Safari.Modules
{
	[XmlRoot("Safari_Preferences")]
	[Serializable()]
	public class SafariPrefs
	{
		public bool LaunchOnWindowsStart;
		public bool CreateDefaultConnectionOnStart;
		public bool AskBeforeCreateConnection;
		public bool AppsOnStart;
		public string AppKeyOnStart;
		public bool AskBeforeClose;
		public bool AskBeforeExit;
		public bool AdhocWifiConnection;
		public bool AskLocAtStartup;
		public bool AllowMultilingualSMS;

		public SafariPrefs()
		{
			
		}
	}

	[XmlRoot("Hibernate_Standby_Preferences")]
	[Serializable()]
	public class HibernatePrefs
	{
		public PowerMgmtPrefs PowerManagement;

		public HibernatePrefs()
		{
			// New or defaulted preferences therefore prevent hibernate and standby.
			PowerManagement = PowerMgmtPrefs.PreventHibernateStandby;
		}
	}

	[XmlRoot("Preferences")]
	[Serializable()]
	public class Preferences
	{
		[XmlElement("Safari")]
		public SafariPrefs SafariPreferences;
		[XmlElement("Hibernate_Standby")]
		public HibernatePrefs HibernatePreferences;

		public Preferences()
		{
			SafariPreferences = new SafariPrefs();
			HibernatePreferences = new HibernatePrefs();
		}

		#region Serialization

		/// <summary>
		/// Any failure, such as a missing or malformed file, yields a new Preferences with default
		/// values instead of an exception.
		/// </summary>
		public static Preferences loadPreferences(string strPath)
		{
			XmlTextReader objXmlTextReader = null;
			XmlSerializer objXmlSerializer;
			Preferences objPreferences;
			try
			{
				objXmlTextReader = new XmlTextReader(strPath + @"\Preferences.xml");
				// A null resolver stops the reader from fetching external DTDs or entities while
				// parsing.
				objXmlTextReader.XmlResolver = null;
				objXmlSerializer = new XmlSerializer(typeof(Preferences));
				objPreferences = (Preferences) objXmlSerializer.Deserialize(objXmlTextReader);
				objXmlTextReader.Close();
			}
			catch(Exception )
			{
				objPreferences = new Preferences();
			}
			finally
			{
				if(objXmlTextReader != null) objXmlTextReader.Close();
			}
			return objPreferences;
		}

		/// <summary>
		/// Overwrites any existing file in UTF-8; unlike loading, errors here reach the caller.
		/// </summary>
		public static void savePreferences(string strPath, Preferences objPrefs)
		{
			XmlTextWriter objXmlTextWriter = new XmlTextWriter(strPath + @"\Preferences.xml", Encoding.UTF8);
			XmlSerializer objXmlSerializer = new XmlSerializer(typeof(Preferences));
			objXmlSerializer.Serialize(objXmlTextWriter, objPrefs);
			objXmlTextWriter.Close();
		}
		#endregion
	}

	public class AutoUpdateInfo
	{
		public bool EnableAutoUpdate;
		public bool ViaHome;
		public bool ViaOffice;
		public bool ViaRoaming;

		public AutoUpdateInfo()
		{
		}
	}
	public class ToolkitPreferences
	{
		public AutoUpdateInfo AutoUpdates;
		public bool EnableSIMAuthentication;
		public bool EnableLog;
		public PrefFrequency LogFrequency;
		public bool EnableUsageStats;
		public PrefFrequency StatFrequency;
		public bool EnablePassword;
		public bool AutoVPN;
		public bool AdHocWiFi;
		public string WiFiProviders;
		/// <summary>
		/// XmlSerializer skips static fields, so this flag never comes from the file; one value
		/// governs every load and save in the process.
		/// </summary>
		public static bool EncryptPreferences = false;
        public bool EnableSessionLog;

		public ToolkitPreferences()
		{
			AutoUpdates = new AutoUpdateInfo();
		}

		#region Serialization

		/// <summary>
		/// Works in two stages: a plain read, then, only if that throws, a decrypt and a second
		/// read of the same path. A failure in the second stage returns new default preferences.
		/// With EncryptPreferences set, a successful load also saves, so the file ends encrypted
		/// whatever form it was read in.
		/// </summary>
		public static ToolkitPreferences loadPreferences(string strPath)
		{
			XmlTextReader objXmlTextReader = null;
			XmlSerializer objXmlSerializer;
			ToolkitPreferences objPreferences = new ToolkitPreferences();
			bool blnException = false;
			try
			{
				objXmlTextReader = new XmlTextReader(Path.Combine(strPath, "ToolkitPreferences.xml"));
				objXmlTextReader.XmlResolver = null;
				objXmlSerializer = new XmlSerializer(typeof(ToolkitPreferences));
				objPreferences = (ToolkitPreferences) objXmlSerializer.Deserialize(objXmlTextReader);
			}
			catch(Exception )
			{
				blnException = true;
			}
			finally
			{
				// Closing in finally releases the file before the decrypt step opens it.
				if(objXmlTextReader != null) objXmlTextReader.Close();
			}

			try
			{
				if(blnException)
				{
					// Decrypt the File
					GallaRia.DotNet.Safari.Security.SecurityHandler.decryptFileWithRijndael(Path.Combine(strPath, "ToolkitPreferences.xml"),
						GallaRia.DotNet.Safari.Security.SecurityHandler.SecurityKey,
						GallaRia.DotNet.Safari.Security.SecurityHandler.InitializationVector);
					objXmlTextReader = new XmlTextReader(Path.Combine(strPath, "ToolkitPreferences.xml"));
					objXmlTextReader.XmlResolver = null;
					objXmlSerializer = new XmlSerializer(typeof(ToolkitPreferences));
					objPreferences = (ToolkitPreferences) objXmlSerializer.Deserialize(objXmlTextReader);
					objXmlTextReader.Close();
				}
				// Runs after both plain and decrypted reads.
				if(EncryptPreferences)
					savePreferences(strPath, objPreferences);
			}
			catch(Exception)
			{
				objPreferences = new ToolkitPreferences();
			}
			finally
			{
				if(objXmlTextReader != null) objXmlTextReader.Close();
			}
			return objPreferences;
		}

		public static void savePreferences(string strPath, ToolkitPreferences objPrefs)
		{
			XmlTextWriter objXmlTextWriter = new XmlTextWriter(Path.Combine(strPath, "ToolkitPreferences.xml"), Encoding.UTF8);
			XmlSerializer objXmlSerializer = new XmlSerializer(typeof(ToolkitPreferences));
			objXmlSerializer.Serialize(objXmlTextWriter, objPrefs);
			objXmlTextWriter.Close();
			// Encryption runs only after the writer is closed, so it works on the complete plain
			// file.
			if(EncryptPreferences)
				GallaRia.DotNet.Safari.Security.SecurityHandler.encryptFileWithRijndael(Path.Combine(strPath, "ToolkitPreferences.xml"),
					GallaRia.DotNet.Safari.Security.SecurityHandler.SecurityKey,
					GallaRia.DotNet.Safari.Security.SecurityHandler.InitializationVector);
		}
		#endregion
	}
}
