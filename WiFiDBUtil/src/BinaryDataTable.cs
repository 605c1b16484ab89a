/*
 * Persists a DataTable subclass to disk with BinaryFormatter, optionally wrapped in AES (Rijndael,
 * CBC) encryption, and fetches source tables from SQL Server. Custom serialization flattens the
 * table into three ArrayLists: column names, column type names and row value arrays. The protected
 * constructor rebuilds the table from those lists. initSecurity must run before any encrypted Save
 * or Load, because it fills the static key and IV that all callers share. Data flows from a query
 * (getLatestWiFiDB or getLatestCloudDB) through getBinaryDataTable to Save, and Load reverses it.
 * getDistinctValues turns a loaded table into a key-to-value lookup and counts its calls in a
 * shared static counter.
 */
using System;
using System.Collections;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters;
using System.Runtime.Serialization.Formatters.Binary;
using System.Security.Cryptography;

namespace WiFiDBUtil
{
	[Serializable]
	public class BinaryDataTable : System.Data.DataTable, ISerializable
	{
		/// <summary>
		/// Iteration count passed to PasswordDeriveBytes when deriving the key.
		/// </summary>
		private const int INT_ITERATIONS = 2;
		private const string STR_DEFAULT_SYMM_ALGORITHM = "SHA1";
		/// <summary>
		/// Key length in bits; divided by 8 it gives the 16 bytes requested from the key
		/// derivation.
		/// </summary>
		private const int INT_KEYSIZE = 128; //AES
		/// <summary>
		/// Key and IV are static, so one initSecurity call sets them for every Save and Load in the
		/// process.
		/// </summary>
		private static byte[] m_bytarrKey; 
		private static byte[] m_bytarrIV; 
		/// <summary>
		/// Encoding type that decides how the IV and salt strings become bytes and which IV length
		/// check applies.
		/// </summary>
		private static Type m_objEncoding;
		/// <summary>
		/// Counted up by getDistinctValues; reset to 0 only when MaxCallers is set to 0.
		/// </summary>
		private static int m_intCallers;
		private static int m_intMaxCallers;
		private static string m_strDBConString;
		private static string m_strCloudSP;

		/// <summary>
		/// Defaults are UTF-8 for key material, a caller limit of 0, an empty connection string and
		/// the default table function for cloud rows.
		/// </summary>
		static BinaryDataTable()
		{
			m_objEncoding = System.Text.Encoding.UTF8.GetType();
			m_intMaxCallers = m_intCallers = 0;
			m_strDBConString = "";
			m_strCloudSP = "dbo.getAllCloudLocs()";
		}

		public static string CloudSP
		{
			get{return m_strCloudSP;}
			set{m_strCloudSP = value;}
		}	

		public static string DBConString
		{
			get{return m_strDBConString;}
			set{m_strDBConString = value;}
		}		

		public static int MaxCallers
		{
			get{return m_intMaxCallers;}
			set
			{
				m_intMaxCallers = value;
				if(m_intMaxCallers == 0) m_intCallers = 0;
			}
		}
		
		public static int CurrentCallers
		{
			get{return m_intCallers;}
		}

		public static Type SecurityEncoding
		{
			get{return m_objEncoding;}
			set{m_objEncoding = value;}
		}

		/// <summary>
		/// Chooses the encoder by comparing m_objEncoding with the runtime types of the ASCII,
		/// Unicode and UTF-8 encodings; any other type falls back to ASCII.
		/// </summary>
		static private byte[] strToByteArray(string strSource)
		{
			byte[] result = new byte[0];
			if(m_objEncoding == System.Text.Encoding.ASCII.GetType())
				result = (new System.Text.ASCIIEncoding()).GetBytes(strSource);
			else if(m_objEncoding == System.Text.Encoding.Unicode.GetType())
				result = (new System.Text.UnicodeEncoding()).GetBytes(strSource);
			else if(m_objEncoding == System.Text.Encoding.UTF8.GetType())
				result = (new System.Text.UTF8Encoding()).GetBytes(strSource);
			else
				result = (new System.Text.ASCIIEncoding()).GetBytes(strSource);
			return result;
		}

		/// <summary>
		/// Checks that the IV string yields 16 bytes under the chosen encoding and converts it to
		/// the IV. It then derives a 16-byte AES key from strSource and the salt, using SHA1 over
		/// two iterations.
		/// </summary>
		private static byte[] generateKeyIV_SHA1(string strInitVector,
											     string strSaltValue,
											     string strSource,
												 out byte[] bytarrIV)
		{
			if(m_objEncoding == null)
				throw new System.ApplicationException("Encoding not specified.");

			//AES
			if(m_objEncoding == System.Text.Encoding.ASCII.GetType())
			{
				if(strInitVector.Length != 16)
					throw new System.ApplicationException("Invalid key size. Must be = 16 bytes.");
			}
			else if(m_objEncoding == System.Text.Encoding.Unicode.GetType())
			{
				// Unicode takes two bytes per character, so 8 characters give the 16-byte IV that
				// the 128-bit block needs.
				if(strInitVector.Length != 8)
					throw new System.ApplicationException("Invalid key size. Must be = 8 bytes.");
			}
			else if(m_objEncoding == System.Text.Encoding.UTF8.GetType())
			{
				// UTF-8 is checked by byte count, not character count, since non-ASCII characters
				// take more than one byte.
				if(System.Text.Encoding.UTF8.GetByteCount(strInitVector) != 16)
					throw new System.ApplicationException("Invalid key size. Must be = 16 bytes.");
			}
			else
			{
				if(strInitVector.Length != 16)
					throw new System.ApplicationException("Invalid key size. Must be = 16 bytes.");
			}

			bytarrIV = strToByteArray(strInitVector);

			byte[] bytSTemp = strToByteArray(strSaltValue);
			byte[] result;

			PasswordDeriveBytes pwdb = new PasswordDeriveBytes(strSource,
															   bytSTemp, 
															   STR_DEFAULT_SYMM_ALGORITHM, 
															   INT_ITERATIONS);

			//AES
			result = pwdb.GetBytes(INT_KEYSIZE/8);

			return result;
		}

		/// <summary>
		/// Lets Load make only the types that Save writes: the table, its lists, and the holder
		/// that stands for a DBNull cell. Any other type in the file is refused.
		/// </summary>
		private sealed class TableBinder : SerializationBinder
		{
			/// <summary>
			/// Matches on type name only; the assembly name is not checked.
			/// </summary>
			public override Type BindToType(string strAssemblyName, string strTypeName)
			{
				if(strTypeName == typeof(BinaryDataTable).FullName)
					return typeof(BinaryDataTable);
				if(strTypeName == typeof(ArrayList).FullName)
					return typeof(ArrayList);
				// Resolved from the core library assembly, where that holder type lives.
				if(strTypeName == "System.UnitySerializationHolder")
					return typeof(object).Assembly.GetType(strTypeName);
				throw new SerializationException("Unexpected type in data table file: " + strTypeName);
			}
		}

		public BinaryDataTable() : base()
		{}

		public BinaryDataTable(string strName) : base(strName)
		{}

		/// <summary>
		/// Rebuilds the table from the three lists GetObjectData writes. The name list and type
		/// list line up by index, and each type is resolved from its stored full name with
		/// Type.GetType.
		/// </summary>
		protected BinaryDataTable(SerializationInfo info, 
								  StreamingContext context)
		{
			int i;
			ArrayList arlC = new ArrayList();
			ArrayList arlT = new ArrayList();
			ArrayList arlR = new ArrayList();

			arlC = (ArrayList)info.GetValue("BDTCLMN", typeof(ArrayList));
			arlT = (ArrayList)info.GetValue("BDTCLMT", typeof(ArrayList));
			arlR = (ArrayList)info.GetValue("BDTR", typeof(ArrayList));

			for(i=0; i < arlC.Count; i++)
				this.Columns.Add(arlC[i].ToString(), Type.GetType(arlT[i].ToString()));

			for(i=0; i < arlR.Count; i++)
				this.Rows.Add((object[])arlR[i]);

			// Marks the restored rows Unchanged so the loaded table has no pending edits.
			this.AcceptChanges();
		}
	
		/// <summary>
		/// Writes only column names, column type full names and each row's ItemArray; other table
		/// settings are not stored.
		/// </summary>
		void ISerializable.GetObjectData(SerializationInfo info, 
										 StreamingContext context)
		{
			ArrayList arlC = new ArrayList();
			ArrayList arlT = new ArrayList();
			ArrayList arlR = new ArrayList();

			foreach(DataColumn dc in this.Columns)
			{
				arlC.Add(dc.ColumnName);
				arlT.Add(dc.DataType.FullName);
			}

			foreach(DataRow dr in this.Rows)
				arlR.Add(dr.ItemArray);

			info.AddValue("BDTCLMN", arlC);
			info.AddValue("BDTCLMT", arlT);
			info.AddValue("BDTR", arlR);
		}

		/// <summary>
		/// Must be called before an encrypted Save or Load; errors from key generation, such as a
		/// wrong IV length, reach the caller.
		/// </summary>
		public static void initSecurity(string strInitVector, 
										string strSaltValue, 
										string strSource)
		{
			try
			{
				m_bytarrKey = generateKeyIV_SHA1(strInitVector, 
												strSaltValue, 
												strSource, 
												out m_bytarrIV);
			}
			catch(Exception e){throw;}
		}

		/// <summary>
		/// Overwrites strPath. With blnEncrypt the stream runs through an AES encryptor using the
		/// static key and IV, so Load must run under the same initSecurity values.
		/// </summary>
		public static void Save(BinaryDataTable objBDT, 
								string strPath, 
								bool blnEncrypt)
		{		
			BinaryFormatter bf;
			StreamWriter sw = null;
			RijndaelManaged rm;
			CryptoStream cs = null;			
			try
			{
				bf = new BinaryFormatter();
				// The writer is used only for its underlying file stream; nothing is written as
				// text.
				sw = new StreamWriter(strPath);

				if(!blnEncrypt)
					bf.Serialize(sw.BaseStream, objBDT);
				else
				{
					rm = new RijndaelManaged();
					rm.Mode = CipherMode.CBC;

					cs = new CryptoStream(sw.BaseStream,  
										  rm.CreateEncryptor(m_bytarrKey,
															 m_bytarrIV), 
										  CryptoStreamMode.Write);

					bf.Serialize(cs, objBDT);
				}
			}
			catch(Exception e){throw;}
			finally
			{
				// Closing the CryptoStream writes the final padded block and closes the file
				// stream beneath it; the writer is closed directly only when there is no
				// CryptoStream.
				if(cs != null) cs.Close();
				else if(sw != null) sw.Close();
			}
		}

		public static BinaryDataTable Load(string strPath, 
										   bool blnDecrypt)
		{		
			BinaryDataTable objBDT = null;
			BinaryFormatter bf;
			StreamReader sr = null;
			RijndaelManaged rm;
			CryptoStream cs = null;	

			try
			{
				bf = new BinaryFormatter();
				// The binder limits what Deserialize may construct to the types listed in
				// TableBinder.
				bf.Binder = new TableBinder();
				sr = new StreamReader(strPath);

				if(!blnDecrypt)
					objBDT = (BinaryDataTable)bf.Deserialize(sr.BaseStream);
				else
				{
					rm = new RijndaelManaged();
					rm.Mode = CipherMode.CBC;

					// Decryption uses the current static key and IV; if they differ from those
					// used at Save, reading fails or gives unusable data.
					cs = new CryptoStream(sr.BaseStream,  
										  rm.CreateDecryptor(m_bytarrKey, 
															 m_bytarrIV), 
										  CryptoStreamMode.Read);

					objBDT = (BinaryDataTable)bf.Deserialize(cs);
				}
			}
			catch(Exception e){throw;}
			finally
			{
				if(cs != null) cs.Close();
				else if(sr != null) sr.Close();
			}

			return objBDT;
		}

		/// <summary>
		/// Builds a BinaryDataTable with the same column names, column types and row values, so a
		/// plain DataTable from a query can be saved.
		/// </summary>
		public static BinaryDataTable getBinaryDataTable(DataTable objDT)
		{
			BinaryDataTable objBDT = new BinaryDataTable();
			DataRow drTemp;

			//Creating columns			
			foreach(DataColumn dcTemp in objDT.Columns)
				objBDT.Columns.Add(new DataColumn(dcTemp.ColumnName, 
												  Type.GetType(dcTemp.DataType.FullName)));
		
			//Adding rows
			foreach(DataRow drRow in objDT.Rows)
			{
				drTemp = objBDT.NewRow();
				drTemp.ItemArray = drRow.ItemArray;
				objBDT.Rows.Add(drTemp);
			}

			return objBDT;
		}

		/// <summary>
		/// Runs a select over the WiFi table function with the static connection string and returns
		/// the first result table; DBConString must be set first.
		/// </summary>
		public static DataTable getLatestWiFiDB()
		{
			SqlConnection sqlCon = null;
			SqlCommand sqlCom = null;
			SqlDataAdapter sqlDA = null;
			DataSet dsTemp;
			DataTable dtTemp = null;

			try
			{
				sqlCon = new SqlConnection(m_strDBConString);
				sqlCon.Open();
				sqlCom = new SqlCommand("select * from dbo.getAllWiFiLocs()", 
										 sqlCon);
				sqlDA = new SqlDataAdapter(sqlCom);
				dsTemp = new DataSet();
				sqlDA.Fill(dsTemp);
				dtTemp = dsTemp.Tables[0];
			}
			catch(Exception e){throw;}
			finally
			{
				// Close runs before the adapter, command and connection are disposed.
				if(sqlCon != null) sqlCon.Close();
				if(sqlDA != null) sqlDA.Dispose();
				if(sqlCom != null) sqlCom.Dispose();
				if(sqlCon != null) sqlCon.Dispose();
			}
			return dtTemp;
		}

		public static DataTable getLatestCloudDB()
		{
			SqlConnection sqlCon = null;
			SqlCommand sqlCom = null;
			SqlDataAdapter sqlDA = null;
			DataSet dsTemp;
			DataTable dtTemp = null;

			try
			{
				sqlCon = new SqlConnection(m_strDBConString);
				sqlCon.Open();
				// The function name comes from CloudSP, which the caller sets.
				sqlCom = new SqlCommand("select * from " + m_strCloudSP, 
										 sqlCon);
				sqlDA = new SqlDataAdapter(sqlCom);
				dsTemp = new DataSet();
				sqlDA.Fill(dsTemp);
				dtTemp = dsTemp.Tables[0];
			}
			catch(Exception e){throw;}
			finally
			{
				if(sqlCon != null) sqlCon.Close();
				if(sqlDA != null) sqlDA.Dispose();
				if(sqlCom != null) sqlCom.Dispose();
				if(sqlCon != null) sqlCon.Dispose();
			}
			return dtTemp;
		}

		/// <summary>
		/// Maps each distinct key column value to a value column entry. For each key it keeps the
		/// first row that has both a non-empty key and a non-empty value.
		/// </summary>
		public static Hashtable getDistinctValues(BinaryDataTable objBDT, 
												  string strKeyColName, 
												  string strValColName1, 
												  string strValColName2,
												  out string strKeyCol,
												  out string strValCol1,
												  out string strValCol2)
		{
			Hashtable ht = new Hashtable();
			strKeyCol = strKeyColName;
			strValCol1 = strValColName1;
			strValCol2 = strValColName2;

			try
			{
				for(int i = 0; i < objBDT.Rows.Count; i++)
				{
					if(!ht.ContainsKey(objBDT.Rows[i][strKeyCol].ToString()))
					{
						string k = objBDT.Rows[i][strKeyCol].ToString();
						string v;

						// With a second value column name, its value is used only when the first
						// value column is empty. Example: col1 empty and col2 "B" gives "B"; col1
						// "A" gives "A".
						if(strValColName2 != string.Empty)
						{
							if(objBDT.Rows[i][strValCol1].ToString() == string.Empty)
								v = objBDT.Rows[i][strValCol2].ToString();
							else
								v = objBDT.Rows[i][strValCol1].ToString();
						}
						else
							v = objBDT.Rows[i][strValCol1].ToString();

						// Rows with an empty key or value are not stored, so a later row with the
						// same key can still be added.
						if(k != string.Empty && v != string.Empty)
							ht.Add(k, v);
					}
				}
			}
			catch(Exception e)
			{
				// The out names are cleared before the exception is rethrown.
				strKeyCol = strValCol1 = strValCol2 = "";
				throw;
			}
			finally
			{
				// Runs in finally, so the count grows on every call, failed ones included.
				lock(m_intCallers.GetType())
				{
					m_intCallers++;
				}
			}
			return ht;
		}
	}
}
