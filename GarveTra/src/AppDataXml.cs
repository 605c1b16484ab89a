/*
 * Keeps one XML key/value document in static fields shared by the whole process. openDataFile
 * loads it from a path. readKey and writeKey find or change Key elements by their Id attribute,
 * and saveDataFile writes the document back to that same path. openDataFile must run first: while
 * no document is loaded, reads return an empty string and writes do nothing. If loading fails, the
 * document is left empty rather than null.
 */
using System;
using System.Xml;
using System.Windows.Forms;
using System.Threading; 
using System.Diagnostics;
using GallaRia.DotNet.Safari.Security;

namespace GarveTra 
{
	public class AppDataXml
	{
		private static XmlDocument m_xdocData = null; 
		private static string m_strPath=null;
		private static readonly object m_objLock = new object();

		public static void openDataFile(String strPath)
		{
			bool booOverWrite = false;
			lock (m_objLock)
			{
				m_strPath = strPath;
				m_xdocData = new XmlDocument();
				try
				{
					m_xdocData.Load(m_strPath);
				}
				catch(System.Exception)
				{
					booOverWrite = true;
				}
			}
		}

		public static void resetDataFile()
		{
			lock (m_objLock)
			{
				m_xdocData = new XmlDocument();
				m_xdocData.Load(m_strPath);
			}
		}

		public static void closeDataFile()
		{
			lock (m_objLock)
			{
				saveDataFile();
				m_xdocData = null;
			}
		}

		public static void saveDataFile()
		{
			lock (m_objLock)
			{
			if (m_xdocData == null)
				return;
			try
			{
				Trace.WriteLine("m_strPath", m_strPath);
				Trace.WriteLine("Saving AppData", "Appdata Saving");

				m_xdocData.Save(m_strPath);

				Trace.WriteLine("Encrypting AppData", "Encrypting AppData");
				// When the startup settings ask for the Encrypt subtype, the file just saved is
				// handed by path to SecurityHandler's Rijndael encryption, and the call then waits
				// two seconds.
				if(GUIContext.objDefaultValues.InstallerSubType == DefaultValues.InstallerEnumSubType.Encrypt)
				{
					Trace.WriteLine("Encrypting AppData", "Appdata Encrypting");
					SecurityHandler.encryptFileWithRijndael(m_strPath, SecurityHandler.SecurityKey, SecurityHandler.InitializationVector);
					Thread.Sleep(2000);
				}
			}
			catch (Exception ex)
			{
				Trace.WriteLine("Error Occured : " + ex.StackTrace, "Error in Saving");
				throw;
			}
			}
		}

		public static string readKey(string strKey)
		{
			string strValue="";
			try 
			{
				// Any miss, such as no matching Key or a Key without a Value attribute, throws
				// inside the try and leaves the result as an empty string.
				lock (m_objLock)
				{
					if (m_xdocData!=null)
						strValue = m_xdocData.SelectSingleNode("//Key[@Id='"+strKey+"']").Attributes["Value"].Value;
				}
			}
			catch (Exception ex) 
			{
				ex.ToString();
				// Keep the value as ""
			}
			finally
			{
			}
			return strValue;
		}

		public static void writeKey(string strKey, string strValue)
		{
			if (m_xdocData!=null)
			{
				try 
				{
					Monitor.Enter(m_objLock);
					// Updates the first Key whose Id matches, or else adds a new one. The lock is
					// taken on a private object shared by every access to the document.
					XmlElement objXElement=(XmlElement) m_xdocData.SelectSingleNode("//Key[@Id='"+strKey+"']");
					
					if (objXElement!=null)
							objXElement.SetAttribute("Value", strValue);
					else 
					{
						objXElement = m_xdocData.CreateElement("Key");
						objXElement.SetAttribute("Id", strKey);
						objXElement.SetAttribute("Value", strValue);
						// In an empty document the first new Key becomes the root element, and
						// later new keys are nested inside it.
						if (m_xdocData.DocumentElement != null)
							m_xdocData.DocumentElement.AppendChild(objXElement);
						else
							m_xdocData.AppendChild(objXElement);
					}
					Thread.Sleep(100);
				}
				catch (Exception ex) 
				{
					Trace.WriteLine("Error Writing AppData Key :", ex.Message);
					ex.ToString();
				}
				finally
				{
					Monitor.Exit(m_objLock);
				}
			}
		}
	}
}
