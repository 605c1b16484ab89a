/*
 * Reads typed values from unmanaged memory at a byte offset from a base pointer. Each reader
 * copies raw bytes into a managed array and converts them with BitConverter, which uses the
 * machine's byte order (little-endian on x86). When the base is IntPtr.Zero, every reader returns
 * zero, an empty string or a zero-filled array instead of reading. Address arithmetic casts the
 * pointer to int, so addresses are handled as 32-bit values. The IP Helper adapter classes use
 * these readers to walk native records field by field.
 */
using System;
using System.Text;
using System.Runtime.InteropServices;

namespace WLAN
{
	#region MarshalPtr class: Help in reading data from IntPtr
	/// <summary>
	/// The MarshalPtr class complements the Marshal class in .NET Interop namespace. 
	/// This class allows use to read in the form of "char", "short int",... etc
	/// by providing methods for each type
	/// </summary>
	public class MarshalPtr
	{
		/// <summary>
		/// Method to get a char value from a given IntPtr at 
		/// a given offset
		/// </summary>
		/// <param name="ptrSource"></param>
		/// <param name="intOffset"></param>
		/// <returns></returns>
		public static char getChar(IntPtr ptrSource, int intOffset)
		{
			// The two bytes are read as one UTF-16 code unit, e.g. 0x41, 0x00 gives 'A'.
			byte[] arrTemp;
			char chrVal = (char)0;
			arrTemp = new byte[2];

			if ( ptrSource != IntPtr.Zero )
			{
				Marshal.Copy(new IntPtr((int)ptrSource + intOffset), arrTemp, 0, 2);
				chrVal = BitConverter.ToChar(arrTemp, 0);
			}	

			return chrVal;
		}

		/// <summary>
		/// Method to get a byte[] from a given IntPtr at 
		/// a given offset
		/// </summary>
		/// <param name="ptrSource"></param>
		/// <param name="intOffset"></param>
		/// <param name="intLen"></param>
		/// <returns></returns>
		public static byte[] getByteArray(IntPtr ptrSource, int intOffset, int intLen)
		{
			// The result always has intLen elements; with a zero base those elements stay zero.
			byte[] arrTemp = new byte[intLen];
			if ( ptrSource != IntPtr.Zero )
				Marshal.Copy(new IntPtr((int)ptrSource + intOffset), arrTemp, 0, intLen);
			return arrTemp;
		}

		/// <summary>
		/// Method to get a short int value from a given IntPtr at 
		/// a given offset
		/// </summary>
		/// <param name="ptrSource"></param>
		/// <param name="intOffset"></param>
		/// <returns></returns>
		public static short getShortInt(IntPtr ptrSource, int intOffset)
		{
			// Signed result: bytes FF FF give -1, whereas getUShortInt gives 65535 for the same
			// bytes.
			byte[] arrTemp;
			short intVal = 0;
			arrTemp = new byte[2];

			if ( ptrSource != IntPtr.Zero )
			{
				Marshal.Copy(new IntPtr((int)ptrSource + intOffset), arrTemp, 0, 2);
				intVal = BitConverter.ToInt16(arrTemp, 0);
			}	

			return intVal;
		}

		/// <summary>
		/// Method to get an unsigned short int value 
		/// from a given IntPtr at a given offset
		/// </summary>
		/// <param name="ptrSource"></param>
		/// <param name="intOffset"></param>
		/// <returns></returns>
		public static ushort getUShortInt(IntPtr ptrSource, int intOffset)
		{
			byte[] arrTemp;
			ushort intVal = 0;
			arrTemp = new byte[2];

			if ( ptrSource != IntPtr.Zero )
			{
				Marshal.Copy(new IntPtr((int)ptrSource + intOffset), arrTemp, 0, 2);
				intVal = BitConverter.ToUInt16(arrTemp, 0);
			}	

			return intVal;
		}

		/// <summary>
		/// Method to get an int value and a given offset
		/// </summary>
		/// <param name="ptrSource"></param>
		/// <param name="intOffset"></param>
		/// <returns></returns>
		public static int getInt(IntPtr ptrSource, int intOffset)
		{
			// Four bytes, little-endian on x86: 01 00 00 00 reads as 1.
			byte[] arrTemp;
			int intVal = 0;
			arrTemp = new byte[4];

			if ( ptrSource != IntPtr.Zero )
			{
				Marshal.Copy(new IntPtr((int)ptrSource + intOffset), arrTemp, 0, 4);
				intVal = BitConverter.ToInt32(arrTemp, 0);
			}	

			return intVal;
		}

		/// <summary>
		/// Method to get a "long" value from a given IntPtr at 
		/// a given offset
		/// </summary>
		/// <param name="ptrSource"></param>
		/// <param name="intOffset"></param>
		/// <returns></returns>
		public static long getLong(IntPtr ptrSource, int intOffset)
		{
			// Eight bytes are copied, so the offset must leave eight readable bytes past the base.
			byte[] arrTemp;
			long longVal = 0;
			arrTemp = new byte[8];

			if ( ptrSource != IntPtr.Zero )
			{
				Marshal.Copy(new IntPtr((int)ptrSource + intOffset), arrTemp, 0, 8);
				longVal = BitConverter.ToInt64(arrTemp, 0);
			}	

			return longVal;
		}

		/// <summary>
		/// Method to get an unsigned int value from a given IntPtr at 
		/// a given offset
		/// </summary>
		/// <param name="ptrSource"></param>
		/// <param name="intOffset"></param>
		/// <returns></returns>
		public static uint getUInt(IntPtr ptrSource, int intOffset)
		{
			byte[] arrTemp;
			uint intVal = 0;
			arrTemp = new byte[4];

			if ( ptrSource != IntPtr.Zero )
			{
				Marshal.Copy(new IntPtr((int)ptrSource + intOffset), arrTemp, 0, 4);
				intVal = BitConverter.ToUInt32(arrTemp, 0);
			}	

			return intVal;
		}

		/// <summary>
		/// Method to get a Unicode string from a given IntPtr at 
		/// a given offset
		/// </summary>
		/// <param name="ptrSource"></param>
		/// <param name="intOffset"></param>
		/// <param name="intCharsToGet"></param>
		/// <returns></returns>
		public static string getUnicodeString(IntPtr ptrSource, int intOffset, int intCharsToGet)
		{
			// UTF-16 takes two bytes per character, so a request for 16 characters copies 32
			// bytes.
			int intArrLen = intCharsToGet*2;
			byte[] arrTemp = new byte[intArrLen];
			string strOut = "";

			if ( ptrSource != IntPtr.Zero )
			{
				Marshal.Copy(new IntPtr((int)ptrSource + intOffset), arrTemp, 0, intArrLen);
				// The whole buffer is decoded, trailing NULs included; the step below keeps only
				// the text before the first NUL, so "ab\0\0" yields "ab".
				strOut = Encoding.Unicode.GetString(arrTemp, 0, arrTemp.Length);
			}	

			//trim off any empty chars from the right of the string
			if ( strOut.Length > 0 && strOut.IndexOf('\0') >= 0 )
				strOut = strOut.Substring(0, strOut.IndexOf('\0'));
		
			return strOut;
		}

		/// <summary>
		/// Method to get an ASCII string from a given IntPtr at 
		/// a given offset
		/// </summary>
		/// <param name="ptrSource"></param>
		/// <param name="intOffset"></param>
		/// <param name="intCharsToGet"></param>
		/// <returns></returns>
		public static string getASCIIString(IntPtr ptrSource, int intOffset, int intCharsToGet)
		{
			int intArrLen = intCharsToGet;
			byte[] arrTemp = new byte[intArrLen];
			string strOut = "";

			if ( ptrSource != IntPtr.Zero )
			{
				Marshal.Copy(new IntPtr((int)ptrSource + intOffset), arrTemp, 0, intArrLen);
				// Each byte becomes one character, and bytes above 0x7F decode as '?'.
				strOut = Encoding.ASCII.GetString(arrTemp, 0, arrTemp.Length);
			}	

			//trim off any empty chars from the right of the string
			if ( strOut.Length > 0 && strOut.IndexOf('\0') >= 0 )
				strOut = strOut.Substring(0, strOut.IndexOf('\0'));
		
			return strOut;
		}

		/// <summary>
		/// Method to get an IntPtr from a given IntPtr at 
		/// a given offset
		/// </summary>
		/// <param name="ptrSource"></param>
		/// <param name="intOffset"></param>
		/// <returns></returns>
		public static IntPtr getIntPtr(IntPtr ptrSource, int intOffset)
		{
			// The pointer stored at base plus offset is read; a zero base yields IntPtr.Zero.
			IntPtr ptrRtn = IntPtr.Zero;

			if ( ptrSource != IntPtr.Zero )
				ptrRtn = Marshal.ReadIntPtr(new IntPtr((int)ptrSource + intOffset));

			return ptrRtn;
		}
	}
	#endregion


}
