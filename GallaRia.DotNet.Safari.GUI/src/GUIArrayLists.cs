/*
 * Keeps connection session history for the GUI and saves it to disk. NetworkSessions maps each
 * network type to a GUISessionLogsData, which holds CurrentMonth and PreviousMonth records plus a
 * GUISessionLogs dictionary of GUISessionLog entries keyed by integers from NewKey. Every class
 * here is marked Serializable, so SaveSessions can write the whole object graph with
 * BinaryFormatter, either plain or through a Rijndael CBC encryptor. LoadSessions reads it back
 * and needs the same encrypt flag, key and IV.
 */
using System;
using System.Collections;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System.Security.Cryptography;
using GallaRia.DotNet.Safari;
using GallaRia.DotNet.Safari.Management;
using GallaRia.DotNet.Safari.Management.Ras;
using GallaRia.DotNet.Safari.Security;
using TypeOfNetwork = GallaRia.DotNet.Safari.Security.ZMSessionService.TypeOfNetwork;

namespace GallaRia.DotNet.Safari.GUI
{
	#region GUIConSessionLog Class

	/// <summary>
	/// Holds one session's details; the same type also serves as the CurrentMonth and PreviousMonth
	/// records of GUISessionLogsData.
	/// </summary>
	[Serializable()]
	public class GUISessionLog
	{
		public string HomeNetwork;
		public GUISessionProfile Profile;
		public bool IsRoaming;
		public DateTime BeganOn;
		public DateTime EndOn;
		public long VolumeSent;
		public long VolumeRecd;
		public int SessionId;
		public bool Logged;
		public bool UserDisconnected;
		public ArrayList LaunchedApps;
		public long InitVolumeSent;
		public long InitVolumeRecd;
		public bool InitVolLogged;
		public bool IsUMTS;

		public GUISessionLog()
		{
			// Profile must exist before Reset runs, because Reset calls Profile.Reset.
			Profile = new GUISessionProfile();
			Reset();
		}
		
		// Routine to reset data values
		public void Reset()
		{
			HomeNetwork = "";
			Profile.Reset();
			IsUMTS = InitVolLogged = UserDisconnected = Logged = IsRoaming = false;
			InitVolumeSent = InitVolumeRecd = VolumeSent = VolumeRecd = 0;
			BeganOn = EndOn = DateTime.MinValue;
			// Reset gives LaunchedApps a new list instead of emptying the old one, so a list taken
			// earlier keeps its items.
			LaunchedApps = new ArrayList();
		}
	}

	#endregion
	
	#region GUIConSessionLogs - Typed Restricted Collection class
	
	[Serializable()]
	public class GUISessionLogs:DictionaryBase
	{
		/// <summary>
		/// When Add finds this many entries, it first removes every entry whose Logged flag is set.
		/// </summary>
		public const int INT_MAXSESSIONS = 25;
		/// <summary>
		/// No session gets this key: NewKey returns 1 or more, and GetLastSessionKey returns 0 when
		/// it finds no match.
		/// </summary>
		public const int INT_INVALID_KEY = 0;

		private int m_intLastKey;

		private void Reset()
		{
			m_intLastKey = 0;
		}
		
		public GUISessionLogs()
		{
			Reset();
		}

		/// <summary>
		/// Each read moves the stored key forward, so read it once per new session. Example: a last
		/// key of 5 returns 6, and LastKey then reads 6. After Int32.MaxValue the count starts
		/// again at 1.
		/// </summary>
		public int NewKey
		{
			get
			{
				if (m_intLastKey == Int32.MaxValue)
					m_intLastKey = 0;
					
				return ++m_intLastKey;
			}
		}
		
		public int LastKey
		{
			get{return m_intLastKey;}
		}
		
		// Routine to return the key of the last added session
		public int GetLastSessionKey(bool blnConnected)
		{
			int intCurKey = 0, intLastKey = 0, intValidKey =0;
			if (Dictionary != null && Dictionary.Keys.Count > 0)
			{
				foreach (int key in Dictionary.Keys)
				{
					if (!blnConnected)
					{
						if (key > intLastKey)
							intLastKey = key;
					}
					else
					{
						if (key > intLastKey)
						{
							intCurKey = intLastKey;
							intLastKey = key;
						}
						else if (key > intCurKey)
							intCurKey = key;
					}
				}
			}
			
			if (!blnConnected)
				intValidKey = intLastKey;
			else
				intValidKey = intCurKey;
			
			return intValidKey;
		}

		//Routine to refresh last key after a session is deleted
		public void RefreshLastKey()
		{
			int intLastKey = 0;
			
			Reset();
			if (Dictionary != null && Dictionary.Keys.Count > 0)
			{
				foreach (int key in Dictionary.Keys)
				{
					if (key > intLastKey)
						intLastKey = key;
				}
			}
 			m_intLastKey = intLastKey;
		}


		public GUISessionLog this[int key]
		{
			get
			{
				return (GUISessionLog)Dictionary[key];
			}
			set
			{
				Dictionary[key] = value;
			}
		}
		
		/// <summary>
		/// Adding an existing key throws ArgumentException from Dictionary.Add. If no entry is
		/// Logged, nothing is removed and the new entry is still added.
		/// </summary>
		public void Add(int key, GUISessionLog objData)
		{
			if (Dictionary.Count >= INT_MAXSESSIONS)
			{
				// Keys are collected first, because removing from the Hashtable while enumerating
				// it throws.
				ArrayList arrLoggedKeys = new ArrayList();
				foreach (DictionaryEntry objItem in Dictionary)
				{
					if (((GUISessionLog)objItem.Value).Logged)
						arrLoggedKeys.Add(objItem.Key);
				}
				foreach (object objKey in arrLoggedKeys)
					Dictionary.Remove(objKey);
			}
			Dictionary.Add(key, objData);
		}

		public void Remove(int key)
		{
			Dictionary.Remove(key);
		}

		public bool Contains(int key)
		{
			return Dictionary.Contains(key);
		}

		public System.Collections.ICollection Keys
		{
			get { return (Dictionary.Keys); }
		} // Keys

		public System.Collections.ICollection Values
		{
			get { return (Dictionary.Values); }
		} // Values
	}

	#endregion

	#region GUIConSessionsData Class

	[Serializable()]
	public class GUISessionLogsData
	{
		public TypeOfNetwork NetworkType;
		public string VolumeUnit;
		
		public GUISessionLogs Sessions;
		public GUISessionLog CurrentMonth;
		public GUISessionLog PreviousMonth;

		public GUISessionLogsData()
		{
			CurrentMonth = new GUISessionLog();
			PreviousMonth = new GUISessionLog();			
			Sessions = new GUISessionLogs();
			// These objects are created before Reset because Reset calls their Reset and Clear
			// methods.
			Reset();
		}

		// Routine to reset data values
		public void Reset()
		{
			VolumeUnit = "";
			// 0 is the enum's default member.
			NetworkType = 0;
			CurrentMonth.Reset();
			PreviousMonth.Reset();
			// Clear empties the dictionary but leaves its last key unchanged, so later NewKey
			// values continue past the old keys.
			Sessions.Clear();
		}
	}

	#endregion

	#region NetworkSessions - Typed Restricted Collection class

	[Serializable()]
	public class NetworkSessions:DictionaryBase
	{
		public GUISessionLogsData this[TypeOfNetwork key]
		{
			get
			{
				return (GUISessionLogsData)Dictionary[key];
			}
			set
			{
				Dictionary[key] = value;
			}
		}
		
		public void Add(TypeOfNetwork key, GUISessionLogsData objData)
		{
			Dictionary.Add(key, objData);
		}

		public void Remove(TypeOfNetwork key)
		{
			Dictionary.Remove(key);
		}

		public bool Contains(TypeOfNetwork key)
		{
			return Dictionary.Contains(key);
		}

		public void Clear()
		{
			Dictionary.Clear();
		}

		public System.Collections.ICollection Keys
		{
			get { return (Dictionary.Keys); }
		} // Keys

		public System.Collections.ICollection Values
		{
			get { return (Dictionary.Values); }
		} // Values
		
		/// <summary>
		/// Creates or overwrites strPath. When encrypting, the key must be 16, 24 or 32 bytes, and
		/// the IV must be 16 bytes to match Rijndael's default 128-bit block.
		/// </summary>
		public static void SaveSessions(NetworkSessions objSessions, string strPath, bool blnEncrypt, byte[] bytarrKey, byte[] bytarrIV)
		{
			BinaryFormatter objFormatter;
			StreamWriter objSWriter = null;
			
			RijndaelManaged objRMCrypto;
			CryptoStream objCSWriter = null;
			
			try
			{
				objFormatter = new BinaryFormatter();
				objSWriter = new StreamWriter(strPath);

				if (!blnEncrypt)
				{
					objFormatter.Serialize(objSWriter.BaseStream, objSessions);
				}
				else
				{
					objRMCrypto = new RijndaelManaged();
					objRMCrypto.Mode = CipherMode.CBC;
					objCSWriter = new CryptoStream(objSWriter.BaseStream, objRMCrypto.CreateEncryptor(bytarrKey, bytarrIV),
													CryptoStreamMode.Write);
					
					objFormatter.Serialize(objCSWriter, objSessions);
				}

			}
			catch(Exception)
			{
				throw;
			}
			finally
			{
				// Closing the CryptoStream writes the final padded block and also closes the
				// StreamWriter's base stream, so only one of the two needs closing.
				if (objCSWriter != null)
					objCSWriter.Close();
				else if (objSWriter != null)
					objSWriter.Close();
			}
		}

		/// <summary>
		/// Errors from opening, decrypting or deserializing reach the caller after the finally
		/// block has closed the streams.
		/// </summary>
		public static NetworkSessions LoadSessions(string strPath, bool blnDecrypt, byte[] bytarrKey, byte[] bytarrIV)
		{
			NetworkSessions objSessions = null;
			
			BinaryFormatter objFormatter;
			StreamReader objSReader = null;
			
			RijndaelManaged objRMCrypto;
			CryptoStream objCSReader = null;
			
			try
			{
				objFormatter = new BinaryFormatter();
				objSReader = new StreamReader(strPath);

				if (!blnDecrypt)
				{
					// The cast throws InvalidCastException if the file holds a different root
					// type.
					objSessions = (NetworkSessions)objFormatter.Deserialize(objSReader.BaseStream);
				}
				else
				{
					objRMCrypto = new RijndaelManaged();
					objRMCrypto.Mode = CipherMode.CBC;
					objCSReader = new CryptoStream(objSReader.BaseStream, objRMCrypto.CreateDecryptor(bytarrKey, bytarrIV),
													CryptoStreamMode.Read);
					
					objSessions = (NetworkSessions)objFormatter.Deserialize(objCSReader);
				}

			}
			catch(Exception)
			{
				throw;
			}
			finally
			{
				if (objCSReader != null)
					objCSReader.Close();
				else if (objSReader != null)
					objSReader.Close();
			}
			return objSessions;
		}
	}

	#endregion
}
