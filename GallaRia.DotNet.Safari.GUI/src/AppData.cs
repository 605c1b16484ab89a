/*
 * Keeps one XML settings document in static fields shared by the whole process. openDataFile loads
 * it from a path, decrypts the file in place and tries again when the plain load fails, and then
 * saves it at once. readKey and writeKey work on Key elements identified by their Id attribute and
 * change only the in-memory document. saveDataFile or closeDataFile writes the document back and
 * encrypts the file afterwards when EncryptAppData is set. EncryptAppData should therefore be set
 * before openDataFile, whose save already applies it.
 */
using System;
using System.Xml;
using System.Threading;

namespace GallaRia.DotNet.Safari.GUI
{
	/// <summary>
	/// AppData shares and handles data across the application.
	/// Data read and write is in XML format
	/// </summary>
	public class AppData
	{
		#region Data members
		/// <summary>
		/// XMLDocument that handles the application data
		/// </summary>
		private	static XmlDocument m_xdocData;

		/// <summary>
		/// path to Application data file
		/// </summary>
		private	static string m_strPath;

		/// <summary>
		/// Cryptography Flags
		/// </summary>
		private	static bool m_blnEncrypt;

		#endregion

		#region AppData_EncryptAppData
		///<summary>
		/// Gets or sets whether the data file is encrypted when saved
		///</summary>
		public static bool EncryptAppData
		{
			get
			{
				return m_blnEncrypt;
			}
			set
			{
				m_blnEncrypt = value;
			}
		}
		#endregion

		#region openDataFile Method
		/// <summary>
		/// Method to open the data file
		/// </summary>
		/// <param name="strPath">File path</param>
		public static void openDataFile(string strPath)
		{
			bool blnExceptionThrow = false;
			GUIContext.AppBugsHandler.Log("AppData openDataFile","--------------------------------");
			GUIContext.AppBugsHandler.Log("AppData openDataFile","Opening application data file...");
			m_strPath = strPath;
			m_xdocData = new XmlDocument();
			// Stops the document from resolving external resources such as DTDs while it loads.
			m_xdocData.XmlResolver = null;
			try
			{
				m_xdocData.Load(strPath);
			}
			catch(Exception )
			{
				blnExceptionThrow = true;
			}
			// After a failed plain load, the file is decrypted in place and loaded again. If that
			// also fails, the error is logged and an empty document remains.
			if(blnExceptionThrow)
				try
				{
					Security.SecurityHandler.decryptFileWithRijndael(m_strPath,Security.SecurityHandler.SecurityKey,Security.SecurityHandler.InitializationVector);
					m_xdocData.Load(m_strPath);			
				}
				catch(Exception exp)
				{
					GUIContext.AppBugsHandler.Log(exp,false);
				}
			// Saving right away leaves the file in the form EncryptAppData asks for, whichever
			// form it was opened from.
			saveDataFile();
		}
		#endregion
		#region resetDataFile Method
		/// <summary>
		/// Method to reset the data file
		/// </summary>
		public static void resetDataFile()
		{
			// Reloads only as plain XML from the last opened path, with no decrypt step and no
			// catch, so load errors reach the caller.
			GUIContext.AppBugsHandler.Log("AppData resetDataFile","Resetting application data file...");
			m_xdocData = new XmlDocument();
			m_xdocData.XmlResolver = null;
			m_xdocData.Load(m_strPath);
		}
		#endregion
		#region closeDataFile Method
		/// <summary>
		/// Method to Close the Data File
		/// </summary>
		public static void closeDataFile()
		{
			try
			{
				GUIContext.AppBugsHandler.Log("AppData closeDataFile","Closing application data file...");
				saveDataFile();
			}
			catch(Exception exp)
			{
				GUIContext.AppBugsHandler.TraceException(exp);
			}
			finally
			{
				// After closing, readKey returns an empty string and writeKey does nothing until
				// openDataFile runs again.
				m_xdocData = null;
			}
		}
		#endregion
		#region saveDataFile Method
		/// <summary>
		/// Method to save the Data File
		/// </summary>
		public static void saveDataFile()
		{
			try
			{
				m_xdocData.Save(m_strPath);
				// The file is first written as plain XML and then encrypted in place.
				if(m_blnEncrypt)
				{
					GallaRia.DotNet.Safari.Security.SecurityHandler.encryptFileWithRijndael(m_strPath,GallaRia.DotNet.Safari.Security.SecurityHandler.SecurityKey,GallaRia.DotNet.Safari.Security.SecurityHandler.InitializationVector);
					Thread.Sleep(1000);
				}
			}
			catch(Exception exp )
			{
				GUIContext.AppBugsHandler.TraceException(exp);
			}
		}
		#endregion

		#region findKeyNode Method
		/// <summary>
		/// Finds the Key element with the given Id
		/// </summary>
		/// <param name="strKey">key to look for</param>
		/// <returns>Key element, or null when not found</returns>
		private static XmlElement findKeyNode(string strKey)
		{
			// Searches Key elements at any depth and returns the first whose Id matches, so a
			// duplicate Id further down the document is never read or updated.
			foreach(XmlNode xnodeKey in m_xdocData.SelectNodes("//Key"))
			{
				XmlElement xelemKey = xnodeKey as XmlElement;
				if(xelemKey != null && xelemKey.GetAttribute("Id") == strKey)
					return xelemKey;
			}
			return null;
		}
		#endregion

		#region readKey Method
		/// <summary>
		/// Read Key value from Data file
		/// </summary>
		/// <param name="strKey">key to be read</param>
		/// <returns>Value of the key</returns>
		public static string readKey(string strKey)
		{
			string strRetVal = "";
			XmlDocument xdocLock = m_xdocData;
			if(xdocLock == null)
				return strRetVal;
			try
			{
				// Locks on the document object that writeKey also locks on. A missing key makes
				// findKeyNode return null and the dereference throw; that exception is logged and
				// the empty string is returned, as happens for a missing Value attribute.
				Monitor.Enter(xdocLock);
				if(m_xdocData != null)
					strRetVal = findKeyNode(strKey).Attributes["Value"].Value;
			}
			catch(Exception exp)
			{
				Bugs.BugsHandler.getHandler().Log(exp,false);
			}
			finally
			{
				Monitor.Exit(xdocLock);
			}
			return strRetVal;
		}
		#endregion
		#region writeKey Method
		/// <summary>
		/// Write key value to Data file
		/// </summary>
		/// <param name="strKey">key to be written value for</param>
		/// <param name="strValue">value of the key</param>
		public static void writeKey(string strKey, string strValue)
		{
			XmlDocument xdocLock = m_xdocData;
			if(xdocLock != null)
			{
				try
				{
					Monitor.Enter(xdocLock);
					// Updates the first matching Key in place; only the in-memory document
					// changes.
					XmlElement xnodeKeyFound = findKeyNode(strKey);
					if(xnodeKeyFound != null)
					{
						xnodeKeyFound.SetAttribute("Value",strValue);
					}
					else
					{
						XmlElement xnodeKey;
						xnodeKey = m_xdocData.CreateElement("Key");
						xnodeKey.SetAttribute("Id",strKey);
						xnodeKey.SetAttribute("Value",strValue);
						// New keys go under the root element. In a document with no root, the
						// first new Key becomes the root and later new keys are nested inside it;
						// findKeyNode still finds them because it searches at any depth.
						XmlNode xnodeParent = m_xdocData.DocumentElement != null ? (XmlNode)m_xdocData.DocumentElement : m_xdocData;
						xnodeParent.AppendChild(xnodeKey);
					}
				}
				catch(Exception exp)
				{
					GUIContext.AppBugsHandler.TraceException(exp);
				}
				finally
				{
					Monitor.Exit(xdocLock);
				}
			}
		}
		#endregion
	}
}
