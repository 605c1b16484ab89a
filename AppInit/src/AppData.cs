/*
 * Keeps one XML settings document in static fields and serves string values stored as Key elements
 * with Id and Value attributes. openDataFile must run first. It loads the file as plain XML, falls
 * back to decrypting it with SecurityHandler's key and IV, and saves it back, which encrypts it
 * again when EncryptAppData is true. Changes made by writeKey stay in memory until saveDataFile or
 * closeDataFile runs. Errors are swallowed throughout, so callers get empty strings instead of
 * exceptions.
 */
using System;
using System.Xml;
using System.Security.Cryptography;
using GallaRia.DotNet.Safari.Security;

namespace AppInit
{
	public class AppData
	{
		private static XmlDocument	m_xdocData;
		private static string	m_strPath;
		/// <summary>
		/// Must be set before openDataFile, because that method's final save decides whether the
		/// file ends up encrypted.
		/// </summary>
		private static bool		m_blnEncrypt;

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

		public static void openDataFile(string strPath) 
		{
			bool blnLoadFromEncrypted = false;

			m_strPath = strPath;
			m_xdocData = new XmlDocument();

			try 
			{
				m_xdocData.Load(m_strPath);
			}
			catch (Exception) 
			{
				blnLoadFromEncrypted = true;
			}

			if (blnLoadFromEncrypted == true) 
			{
				//decrypt data from file and load
				try 
				{
					// Decryption works on the file at m_strPath, and that path is then loaded
					// again as plain XML.
					SecurityHandler.decryptFileWithRijndael(m_strPath, SecurityHandler.SecurityKey, SecurityHandler.InitializationVector);
					m_xdocData.Load(m_strPath);
				}
				catch (Exception) 
				{
				}
			}
			
			saveDataFile();
		}

		public static void resetDataFile() 
		{
			m_xdocData = new XmlDocument();

			m_xdocData.Load(m_strPath);
		}

		public static void closeDataFile() 
		{
			try 
			{
				saveDataFile();
			}
			catch (Exception) 
			{
			}
			finally 
			{
				// After this, writeKey does nothing until openDataFile runs again.
				m_xdocData = null;
			}
		}

		public static void saveDataFile() 
		{
			try 
			{
				// The plain XML is written first, and then the file itself is encrypted.
				m_xdocData.Save(m_strPath);
				if (m_blnEncrypt == true) 
				{
					SecurityHandler.encryptFileWithRijndael(m_strPath, SecurityHandler.SecurityKey, SecurityHandler.InitializationVector);
					System.Threading.Thread.Sleep(1000);
				}
			}
			catch (Exception) 
			{
			}
		}

		public static String readKey(string strKey) 
		{
			string strRetVal = "";

			try 
			{
				System.Threading.Monitor.Enter(m_xdocData);

				if (m_xdocData != null)
					strRetVal = m_xdocData.SelectSingleNode(@"//Key[@Id='" + strKey + "']").Attributes["Value"].Value;
			}
			catch (Exception) 
			{
			}
			finally 
			{
				System.Threading.Monitor.Exit(m_xdocData);
			}

			return strRetVal;
		}

		public static void writeKey(string strKey, string strValue) 
		{
			if (m_xdocData != null) 
			{
				try 
				{
					System.Threading.Monitor.Enter(m_xdocData);

					XmlElement xelemKey = (XmlElement) m_xdocData.SelectSingleNode(@"//Key[@Id='" + strKey + "']");
					
					// An existing key is updated in place; otherwise a new Key element is
					// appended.
					if (xelemKey != null)
						xelemKey.SetAttribute("Value", strValue);
					else 
					{
						xelemKey = m_xdocData.CreateElement("Key");
						xelemKey.SetAttribute("Id", strKey);
						xelemKey.SetAttribute("Value", strValue);

						if (m_xdocData.DocumentElement != null)
							m_xdocData.DocumentElement.AppendChild(xelemKey);
						else
							m_xdocData.AppendChild(xelemKey);
					}
				}
				catch (Exception) 
				{
				}
				finally 
				{
					System.Threading.Monitor.Exit(m_xdocData);
				}
			}
		}
	}
}
