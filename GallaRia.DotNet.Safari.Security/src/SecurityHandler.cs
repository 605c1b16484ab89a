namespace GallaRia.DotNet.Safari.Security
{
	using System;
	using System.IO;
	using System.Text;
	using System.Security.Cryptography;
	using System.Management;
    
	/// <summary>
	/// Summary description for SecurityHandler.
	/// </summary>
	public class SecurityHandler
	{
		#region Constants
		private const int INT_ITERATIONS = 2;
		private const string STR_DEFAULT_SYMM_ALGORITHM = "SHA1";
		private const int INT_KEYSIZE = 128;
		private const string STR_MACH_HASH_SOURCE = "MACHINE_HASH_SALT_PLACEHOLDER";
		#endregion

		#region Data Members
		/// <summary>
		/// Store encoding settings
		/// </summary>
		static private Type m_objEncoding;
		/// <summary>
		/// Stores Hash Encoding Settings
		/// </summary>
		static private Type m_objHashEncoding;
		/// <summary>
		/// Stores key used for encryption 
		/// </summary>
		static private byte[] m_bytarrKey;
		/// <summary>
		/// Stores initialization value for encryption
		/// </summary>
		static private byte[] m_bytarrIV;
		#endregion Data Members

		#region Private Members
		private static string readFile(string strPath)
		{
			FileStream objFileStream;
			byte[] bytarrFileSource;
			objFileStream = new FileStream(strPath, FileMode.Open, FileAccess.Read);
			bytarrFileSource = new byte[objFileStream.Length];
			objFileStream.Read(bytarrFileSource, 0 , bytarrFileSource.Length);
			objFileStream.Close();
			return byteArrayToString(bytarrFileSource);
		}
		private static void writeFile(string strPath, string strData)
		{
			FileStream objFileStream;
			byte[] bytarrFileSource;
			objFileStream = new FileStream(strPath, FileMode.Truncate, FileAccess.Write);
			bytarrFileSource = strToByteArray(strData);
			objFileStream.Write(bytarrFileSource, 0 , bytarrFileSource.Length);
			objFileStream.Close();
		}
		#endregion

		#region Public Properties
		/// <summary>
		/// Set security key for encryption
		/// </summary>
		public static byte[] SecurityKey 
		{
			get { return m_bytarrKey; }
			set { m_bytarrKey = value; }
		}
		/// <summary>
		/// Set security initialization vector
		/// </summary>
		public static byte[] InitializationVector
		{
			get { return m_bytarrIV; }
			set { m_bytarrIV = value; }
		}
		/// <summary>
		/// Set Encoding type
		/// </summary>
		public static Type SecurityEncoding
		{
			get { return m_objEncoding; }
			set { m_objEncoding = value; }
		}
		/// <summary>
		/// Set Hash Encoding type
		/// </summary>
		public static Type HashEncoding
		{
			get { return m_objHashEncoding; }
			set { m_objHashEncoding = value; }
		}
		#endregion

		#region Public conversion methods
		/// <summary>
		/// This method converts string to byte array
		/// </summary>
		/// <param name="strSource">String to be converted to to byte array</param>
		/// <returns>Byte array of characters in string source</returns>
		public static byte[] strToByteArray(string strSource)
		{
			byte[] bytarrRetVal = new byte[0];
			if (m_objEncoding == typeof(System.Text.ASCIIEncoding))
				bytarrRetVal = new ASCIIEncoding().GetBytes(strSource);
			else if (m_objEncoding == typeof(UnicodeEncoding))
				bytarrRetVal = new UnicodeEncoding().GetBytes(strSource);
			else if (m_objEncoding == typeof(UTF8Encoding))
				bytarrRetVal = new UTF8Encoding().GetBytes(strSource);
			else
				bytarrRetVal = new ASCIIEncoding().GetBytes(strSource);
			return bytarrRetVal;
		}
		/// <summary>
		/// This method converts string to byte array
		/// </summary>
		/// <param name="strSource">String to be converted to to byte array</param>
		/// <returns>Byte array of characters in string source</returns>
		public static byte[] strToByteArrayHE(string strSource)
		{
			byte[] bytarrRetVal = new byte[0];
			if (m_objHashEncoding == typeof(System.Text.ASCIIEncoding))
				bytarrRetVal = new ASCIIEncoding().GetBytes(strSource);
			else if (m_objHashEncoding == typeof(UnicodeEncoding))
				bytarrRetVal = new UnicodeEncoding().GetBytes(strSource);
			else if (m_objHashEncoding == typeof(UTF8Encoding))
				bytarrRetVal = new UTF8Encoding().GetBytes(strSource);
			else
				bytarrRetVal = new ASCIIEncoding().GetBytes(strSource);
			return bytarrRetVal;
		}

		/// <summary>
		/// This method converts byte array to string
		/// </summary>
		/// <param name="bytarrSource">byte array to be converted</param>
		/// <returns>String value contained in byte array</returns>
		public static string byteArrayToString(byte[] bytSource)
		{
			string strRetVal = "";
			if(m_objEncoding == typeof(System.Text.ASCIIEncoding))
				strRetVal = new ASCIIEncoding().GetString(bytSource);
			else if(m_objEncoding == typeof(UnicodeEncoding))
				strRetVal = new UnicodeEncoding().GetString(bytSource);
			else if(m_objEncoding == typeof(UTF8Encoding))
				strRetVal = new UTF8Encoding().GetString(bytSource);
			else
				strRetVal=new ASCIIEncoding().GetString(bytSource);
			return strRetVal;
		}

		/// <summary>
		/// This method converts byte array to string
		/// </summary>
		/// <param name="bytarrSource">byte array to be converted</param>
		/// <param name="intNoOfBytes">No of bytes to convert from the array</param>
		/// <returns>String value contained in byte array</returns>
		public static string byteArrayToString(byte[] bytSource, int intNoOfBytes)
		{
			string strRetVal = "";
			if(m_objEncoding == typeof(System.Text.ASCIIEncoding))
				strRetVal = new ASCIIEncoding().GetString(bytSource, 0, intNoOfBytes);
			else if(m_objEncoding == typeof(UnicodeEncoding))
				strRetVal = new UnicodeEncoding().GetString(bytSource, 0, intNoOfBytes);
			else if(m_objEncoding == typeof(UTF8Encoding))
				strRetVal = new UTF8Encoding().GetString(bytSource, 0, intNoOfBytes);
			else
				strRetVal=new ASCIIEncoding().GetString(bytSource, 0, intNoOfBytes);
			return strRetVal;
		}

		/// <summary>
		/// This method generates a hash of the source value
		/// </summary>
		/// <param name="strSource">String to generate a hash for</param>
		/// <returns>Byte array of hash</returns>
		public static byte[] getHashByteArray(string strSource)
		{
			byte[] bytarrRetVal = new byte[0];
			try
			{
				System.Security.Cryptography.SHA1Managed objHash = new System.Security.Cryptography.SHA1Managed();
				bytarrRetVal = objHash.ComputeHash(strToByteArray(strSource));
			}
			catch (Exception)
			{
				throw;
			}
			return bytarrRetVal;
		}

		/// <summary>
		/// This method generates a hash of the source value
		/// </summary>
		/// <param name="strSource">String to generate a hash for</param>
		/// <returns>Byte array of hash</returns>
		public static byte[] getHashByteArrayHE(string strSource)
		{
			byte[] bytarrRetVal = new byte[0];
			try
			{
				System.Security.Cryptography.SHA1Managed objHash = new System.Security.Cryptography.SHA1Managed();
				bytarrRetVal = objHash.ComputeHash(strToByteArrayHE(strSource));
			}
			catch (Exception)
			{
				throw;
			}
			return bytarrRetVal;
		}

		/// <summary>
		/// This method generates a string hash for the source value
		/// </summary>
		/// <param name="strSource">String to generate a hash for</param>
		/// <returns>Byte array of hash</returns>
		public static string getHashString(string strSource)
		{
			string strRetVal = "";
			try
			{
				if(m_objEncoding == typeof(System.Text.ASCIIEncoding))
					strRetVal = new ASCIIEncoding().GetString(getHashByteArray(strSource));
				else if(m_objEncoding == typeof(UnicodeEncoding))
					strRetVal = new UnicodeEncoding().GetString(getHashByteArray(strSource));
				else if(m_objEncoding == typeof(UTF8Encoding))
					strRetVal = new UTF8Encoding().GetString(getHashByteArray(strSource));
				else
					strRetVal = new ASCIIEncoding().GetString(getHashByteArray(strSource));
			}
			catch (Exception)
			{
				throw;
			}
			return strRetVal;
		}

		/// <summary>
		/// This method generates a string hash for the source value
		/// </summary>
		/// <param name="strSource">String to generate a hash for</param>
		/// <returns>Byte array of hash</returns>
		public static string getHashStringHE(string strSource)
		{
			string strRetVal = "";
			try
			{
				if(m_objHashEncoding == typeof(System.Text.ASCIIEncoding))
					strRetVal = new ASCIIEncoding().GetString(getHashByteArrayHE(strSource));
				else if(m_objHashEncoding == typeof(UnicodeEncoding))
					strRetVal = new UnicodeEncoding().GetString(getHashByteArrayHE(strSource));
				else if(m_objHashEncoding == typeof(UTF8Encoding))
					strRetVal = new UTF8Encoding().GetString(getHashByteArrayHE(strSource));
				else
					strRetVal = new ASCIIEncoding().GetString(getHashByteArrayHE(strSource));
			}
			catch (Exception)
			{
				throw;
			}
			return strRetVal;
		}

		/// <summary>
		/// This method generates a hash for both source values to determine if they are the same
		/// </summary>
		/// <param name="strValue1">first string to compare</param>
		/// <param name="strValue2">second string to compare</param>
		/// <returns>Boolean indicating if compare was equal</returns>
		public static bool IsEqualHash(string strValue1, string strValue2)
		{
			byte[] bytarrValue1;
			byte[] bytarrValue2;
			int intCounter;
			bool blnRetVal = false;
			try
			{
				bytarrValue1 = getHashByteArray(strValue1);
				bytarrValue2 = getHashByteArray(strValue2);
				for (intCounter=0;intCounter<bytarrValue1.Length;intCounter++)
				{
					if (bytarrValue1[intCounter]!=bytarrValue2[intCounter])
						break;
				}
				if (intCounter>=bytarrValue1.Length)
					blnRetVal=true;
			}
			catch (Exception)
			{
				throw;
			}
			return blnRetVal;
		}

		/// <summary>
		/// This method generates a key and Iv from the provided values
		/// </summary>
		/// <param name="strInitVector">Initialization vector to convert to IV</param>
		/// <param name="strSaltValue">Salt value to convert to SV</param>
		/// <param name="strSource">Source text to derive from</param>
		/// <param name="bytarrIV">System byte array containing IV</param>
		/// <returns>System byte array containing Key</returns>
		public static byte[] generateKeyIV_SHA1(string strInitVector, string strSaltValue, string strSource, out byte[] bytarrIV)
		{
			if(m_objEncoding==null)
				throw new ApplicationException("Encoding not specified.");
			if(m_objEncoding==typeof(System.Text.ASCIIEncoding))
			{
				if(strInitVector.Length!=16)
					throw new ApplicationException("Invalid key size. Must be = 16 bytes.");
			}
			else if(m_objEncoding==typeof(UnicodeEncoding))
			{
				if(strInitVector.Length!=8)
					throw new ApplicationException("Invalid key size. Must be = 8 bytes.");
			}
			else if(m_objEncoding==typeof(UTF8Encoding))
			{
				if(Encoding.UTF8.GetByteCount(strInitVector)!=16)
					throw new ApplicationException("Invalid key size. Must be = 16 bytes.");
			}
			else
				if(strInitVector.Length!=16)
					throw new ApplicationException("Invalid key size. Must be = 16 bytes.");
			bytarrIV=strToByteArray(strInitVector);
			byte[] bytarrSaltSource=strToByteArray(strSaltValue);
			byte[] bytarrKey;
			PasswordDeriveBytes objHashGenerator=new PasswordDeriveBytes(strSource, bytarrSaltSource, STR_DEFAULT_SYMM_ALGORITHM, INT_ITERATIONS);
			bytarrKey= objHashGenerator.GetBytes(16);
			return bytarrKey;
		}
		#endregion

		#region Public encryption/decryption/hash control methods

		/// <summary>
		/// Routine to perform Rijndael encryption on a string
		/// </summary>
		/// <param name="strSource">String to encrypt</param>
		/// <param name="bytarrKey">Pass static security key</param>
		/// <param name="bytarrIV">Pass static security initialization vector</param>
		/// <returns>Returns encrypted string</returns>
		public static string encryptWithRijndael(string strSource, byte[] bytarrKey, byte[] bytarrIV)
		{
			// Convert string to be encrypted to the byte form required
			byte[] bytarrSource = strToByteArray(strSource);
			RijndaelManaged objRijndael;
			string strRetVal = "";
			MemoryStream objMemoryStream= null;
			CryptoStream objCryptoStream = null;
			try
			{
				objRijndael=new RijndaelManaged();
				objRijndael.Mode=CipherMode.CBC;
				objMemoryStream=new MemoryStream();
				objCryptoStream=new CryptoStream(objMemoryStream, objRijndael.CreateEncryptor(bytarrKey, bytarrIV), CryptoStreamMode.Write);
				objCryptoStream.Write(bytarrSource, 0, bytarrSource.Length);
				objCryptoStream.FlushFinalBlock();
				strRetVal=Convert.ToBase64String(objMemoryStream.ToArray());
			}
			catch (Exception)
			{
				throw;
			}
			finally
			{
				if (objCryptoStream != null)
					objCryptoStream.Close();
				if (objMemoryStream != null)
					objMemoryStream.Close();
			}
			return strRetVal;
		}

		/// <summary>
		/// Routine to perform Rijndael decryption on a string
		/// </summary>
		/// <param name="strSource">String to decrypt</param>
		/// <param name="bytarrKey">Pass static security key</param>
		/// <param name="bytarrIV">Pass static security initialization vector</param>
		/// <returns>Returns decrypted string</returns>
		public static string decryptWithRijndael(string strSource, byte[] bytarrKey, byte[] bytarrIV)
		{
			RijndaelManaged objRijndael;
			string strRetVal = "";
			byte[] bytarrSource;
			byte[] bytarrDest;
			MemoryStream objMemoryStream=null;
			CryptoStream objCryptoStream=null;
			try
			{
				bytarrSource=Convert.FromBase64String(strSource);
				objRijndael=new RijndaelManaged();
				objRijndael.Mode=CipherMode.CBC;
				objMemoryStream=new MemoryStream(bytarrSource);
				objCryptoStream=new CryptoStream(objMemoryStream, objRijndael.CreateDecryptor(bytarrKey, bytarrIV), CryptoStreamMode.Read);
				bytarrDest=new byte[bytarrSource.Length];
				int intDecCount=0;
				int intRead;
				while((intRead=objCryptoStream.Read(bytarrDest, intDecCount, bytarrDest.Length-intDecCount))>0)
					intDecCount+=intRead;
				strRetVal=byteArrayToString(bytarrDest, intDecCount);
			}
			catch (Exception)
			{
				throw;
			}
			finally
			{
				if (objCryptoStream != null)
					objCryptoStream.Close();
				if (objMemoryStream != null)
					objMemoryStream.Close();
			}
			return strRetVal;
		}

		public static void encryptFileWithRijndael(string strPath, byte[] bytarrKey, byte[] bytarrIV)
		{
			// Read file
			string strFileContent = readFile(strPath);
			strFileContent = encryptWithRijndael(strFileContent, bytarrKey, bytarrIV);
			writeFile(strPath, strFileContent);
		}

		public static void decryptFileWithRijndael(string strPath, byte[] bytarrKey, byte[] bytarrIV)
		{
			// Read file
			string strFileContent = readFile(strPath);
			strFileContent = decryptWithRijndael(strFileContent, bytarrKey, bytarrIV);
			writeFile(strPath, strFileContent);
		}

		public static string genMachineHash(string strProductKey, string strInstallTicks)
		{
			string strRetVal;
			string strHashSource = STR_MACH_HASH_SOURCE;
			System.Management.ObjectQuery objQuery = new System.Management.ObjectQuery(
				"Select * from Win32_Processor");
			System.Management.ManagementObjectSearcher objSearcher = new 
				System.Management.ManagementObjectSearcher(objQuery);
			System.Management.ManagementObjectCollection objColl = objSearcher.Get();
			foreach (System.Management.ManagementObject objMO in objColl)
				if (strHashSource!=string.Empty)
					strHashSource= strHashSource + '|' + 
						objMO["ProcessorId"].ToString();
			strRetVal = Security.SecurityHandler.getHashStringHE(strHashSource);
			return strRetVal;
		}
		#endregion
	}

	#region Public Structures
	public struct RegViaCDData
	{
		public string strProductKey;
		public string strFirstName;
		public string strLastName;
		public string strAddress1;
		public string strAddress2;
		public string strCity;
		public string strPostCode;
		public string strCountry;
		public string strOffPhone;
		public string strEmail;
		public string strCompany;
		public string strUserID;
		public string strPassword;
		public string strZMtype;
		public string strZMVersion;
		public bool blnActivated;
		public bool blnRegistered;
		public int intActivationType;
		public string strCartId;
		public string strDesc;
		public decimal decAmount;
		public string strCurrency;
		public string strTransId;
		public DateTime dtTrans;
	}
	public struct ActivationData
	{
		public string ProductKey;
		public string MachineHash;
		public string OSVersion;
	}
	#endregion
}
