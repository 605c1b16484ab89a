/*
 * Static helpers convert between the pieces of an SMS PDU hex string: decimal numbers and hex
 * octets, digit strings and nibble-swapped semi-octets, text and big-endian UTF-16 hex, and ASCII
 * text and septets packed eight into seven octets. SMSInfo builds PDUs with the encoders and
 * parses them with the decoders, and no state is kept.
 */
using System;
using System.Text;

namespace GallaRia.DotNet.Safari.Modules {
	/// <summary>
	/// Summary description for SMSUtil.
	/// </summary>
	internal class SMSUtil {
		/// <summary>
		/// PadLeft only widens: 5 with 8 gives 00000101, but a value needing more than intMaxBits
		/// bits comes back longer.
		/// </summary>
		public static string ConvertToBinary(byte bytI, int intMaxBits) {
			return Convert.ToString(bytI, 2).PadLeft(intMaxBits, '0');
		}
		/// <summary>
		/// Reads six swapped digit pairs as year, month, day, hour, minute and second, ignoring
		/// anything after twelve characters: 20304251731324 gives 2002-03-24 15:37:31. Bad digits
		/// or dates throw.
		/// </summary>
		public static DateTime ConvertToDateTime(string strSemiOctetV) {
			// Note this is the case where strSemiOctetV is in non camel format
			// we need this in the function code, which receives the SMS notification
			return new DateTime(
				2000 + int.Parse(ConvertFromSemiOctet(strSemiOctetV.Substring(0,2))),
				int.Parse(ConvertFromSemiOctet(strSemiOctetV.Substring(2,2))),
				int.Parse(ConvertFromSemiOctet(strSemiOctetV.Substring(4,2))),
				int.Parse(ConvertFromSemiOctet(strSemiOctetV.Substring(6,2))),
				int.Parse(ConvertFromSemiOctet(strSemiOctetV.Substring(8,2))),
				int.Parse(ConvertFromSemiOctet(strSemiOctetV.Substring(10,2))),
				0
			);
		}
		/// <summary>
		/// Pads odd input with F, then swaps each pair: 12345 becomes 12345F, then 2143F5.
		/// </summary>
		public static string ConvertToSemiOctet(string strV) {
			if(strV == null) throw new ApplicationException("Uninitialized string.");
			if(strV.Length == 0) throw new ApplicationException("Empty string.");
			if(strV.Length % 2 != 0) strV += "F";
			StringBuilder strBldr = new StringBuilder();
			for(int i = 0; i < strV.Length; i += 2) {
				strBldr.Append(strV.Substring(i + 1,1));
				strBldr.Append(strV.Substring(i, 1));
			}
			return strBldr.ToString();
		}
		/// <summary>
		/// Swaps pairs back and trims trailing F: 2143F5 gives 12345. An odd length makes the last
		/// Substring throw.
		/// </summary>
		public static string ConvertFromSemiOctet(string strV) {
			if(strV == null)
				throw new ApplicationException("Uninitialized string.");
			if(strV.Length == 0)
				throw new ApplicationException("Empty string.");
			StringBuilder strBldr = new StringBuilder();
			for(int i = 0; i < strV.Length; i += 2) {
				strBldr.Append(strV.Substring(i + 1, 1));
				strBldr.Append(strV.Substring(i, 1));
			}
			// An F filler ends up last once the pairs are swapped.
			return strBldr.ToString().ToUpper().TrimEnd('F');
		}
		/// <summary>
		/// Turns a decimal string into uppercase hex, padded to two digits: 145 gives 91, 8 gives
		/// 08, 300 gives 12C.
		/// </summary>
		public static string ConvertToHexString(string strV) {
			if(strV == null)
				throw new ApplicationException("Uninitialized string.");
			if(strV.Length == 0)
				throw new ApplicationException("Empty string.");
			int intValue = Int32.Parse(strV);
			return Convert.ToString(
				intValue,
				16
				).PadLeft(
				2,
				'0'
				).ToUpper();
		}
		public static int ConvertNumFromHexString(string strV)
		{
			return Convert.ToInt32(strV,16);
		}

		/// <summary>
		/// Encodes as big-endian UTF-16 without a byte order mark and writes two hex digits per
		/// byte, so four per char: Hi gives 00480069.
		/// </summary>
		public static string ConvertToHexString(char[] chrarrSource) {
			byte[] bytarrSource;
			Encoder encoder = new UnicodeEncoding(true, false).GetEncoder();
			bytarrSource = new byte[encoder.GetByteCount(chrarrSource, 0, chrarrSource.Length, true)];
			encoder.GetBytes(chrarrSource, 0, chrarrSource.Length, bytarrSource, 0, true);
			StringBuilder strBldr = new StringBuilder();
			for(int i = 0; i < bytarrSource.Length; i++)
				strBldr.Append(
					Convert.ToString(
					bytarrSource[i],
					16
					).PadLeft(
					2,
					'0'
					)
					);
			return strBldr.ToString().ToUpper();
		}
		/// <summary>
		/// Inverse of the char[] overload; each UTF-16 unit takes four hex digits, hence the length
		/// check: 00480069 gives Hi.
		/// </summary>
		public static string ConvertFromHexString(string strHexaSource) {
			if(strHexaSource == String.Empty)
				throw new ApplicationException("Empty string.");
			if(strHexaSource.Length % 4 != 0)
				throw new ApplicationException("Invalid hexadecimal string.");
			if(strHexaSource.IndexOf(" ") >= 0)
				throw new ApplicationException("Invalid hexadecimal string.");
			byte[] bytarrSource = new byte[strHexaSource.Length / 2];
			for(int i = 0, j = 0; i < strHexaSource.Length; i += 2, j++)
				bytarrSource[j] = Convert.ToByte(strHexaSource.Substring(i, 2), 16);
			Decoder decoder = new UnicodeEncoding(true, false).GetDecoder();
			char[] chrarrResult =
				new char[decoder.GetCharCount(bytarrSource, 0, bytarrSource.Length)];
			decoder.GetChars(bytarrSource, 0, bytarrSource.Length, chrarrResult, 0);
			return new String(chrarrResult);
		}
		public static string ConvertTo7BitOctets(char[] chrarrSource, out int intLength) {
			if(chrarrSource == null) throw new ApplicationException("Uninitialized array.");
			if(chrarrSource.Length == 0) throw new ApplicationException("Empty array.");
			byte[] bytarrSource;
			string[] strarrBinary;
			Encoder encoder = Encoding.ASCII.GetEncoder();
			bytarrSource = new byte[encoder.GetByteCount(chrarrSource, 0, chrarrSource.Length, true)];
			encoder.GetBytes(chrarrSource, 0, chrarrSource.Length, bytarrSource, 0, true);
			strarrBinary = new string[bytarrSource.Length];
			for(int i = 0; i < bytarrSource.Length; i++)
				strarrBinary[i] = SMSUtil.ConvertToBinary(bytarrSource[i], 7);
			int prev, shifted;
			prev = 1;
			shifted = 6;
			// Each pass prepends the next septet's low bits to the current entry, making a full
			// octet, and the next septet keeps its high bits; the bits moved grow from one to
			// seven. When all seven move, that entry is left empty and prev skips it, so eight
			// septets pack into seven octets: hello gives E8329BFD06.
			while(prev < strarrBinary.Length) {
				strarrBinary[prev - 1] =
					strarrBinary[prev].Substring(shifted) +
					strarrBinary[prev - 1];
				strarrBinary[prev] = strarrBinary[prev].Substring(0, shifted);
				if(shifted > 0) {
					shifted--;
					prev++;
				} else if(shifted == 0) {
					shifted = 6;
					prev += 2;
				}
			}
			string strOut = "";
			for(int i = 0; i < strarrBinary.Length; i++)
				if(strarrBinary[i] != String.Empty)
					strOut += Convert.ToString(
						Convert.ToInt32(strarrBinary[i], 2),
						16
						).PadLeft(
						2,
						'0'
						);
			intLength = strarrBinary.Length; //this is no. of charactes and not length of string
			return strOut.ToUpper();
		}
		/// <summary>
		/// Expects even-length hex; the number of septets is octets times eight over seven, rounded
		/// down.
		/// </summary>
		public static string ConvertFrom7BitOctets(string strHexaOctets) {
			if(strHexaOctets == null) throw new ApplicationException("Uninitialized string.");
			if(strHexaOctets.Length == 0) throw new ApplicationException("Empty string.");
			if(strHexaOctets.Length % 2 != 0) throw new ApplicationException("Invalid string.");
			byte[] bytarrSource = new byte[strHexaOctets.Length / 2];
			int i = 0;
			int j = 0;
			for(i = 0; i < strHexaOctets.Length; i += 2, j++)
				bytarrSource[j] = Convert.ToByte(strHexaOctets.Substring(i, 2), 16);
			string[] strarrBinary = new string[bytarrSource.Length];
			for(i = 0; i < bytarrSource.Length; i++)
				strarrBinary[i] = SMSUtil.ConvertToBinary(bytarrSource[i], 8);
			string[] strarrSeptets = new string[strarrBinary.Length * 8 / 7];
			i = 0;
			int intSeptetCounter = 1;
			j = 0;
			// Septet n of each group joins the low 8-n bits of an octet to the high n-1 bits of
			// the one before; at n = 7 the octet's top seven bits add one more. E8 gives h, then
			// 32 with E8's top bit gives e.
			while(i < strarrBinary.Length) {
				if(intSeptetCounter == 1) {
					strarrSeptets[j] = strarrBinary[i].Substring(intSeptetCounter); // Get Septet
					i++; intSeptetCounter++; j++;
				}else if(intSeptetCounter > 1 && intSeptetCounter < 7) {
					strarrSeptets[j] = strarrBinary[i].Substring(intSeptetCounter) + // Get Septet
						strarrBinary[i - 1].Substring(0, intSeptetCounter - 1);
					i++; intSeptetCounter++; j++;
				}else if(intSeptetCounter == 7) {
					strarrSeptets[j] =
						strarrBinary[i].Substring(intSeptetCounter) + // Get Septet
						strarrBinary[i - 1].Substring(0, intSeptetCounter - 1);
					strarrSeptets[j + 1] = strarrBinary[i].Substring(0, intSeptetCounter); // Get Septet
					i++; intSeptetCounter = 1; j += 2;
				}
			}
			int intOutAsInt = 0;
			StringBuilder strO = new StringBuilder();
			// Septet values become character codes directly; only letters, digits, punctuation and
			// whitespace are kept, so nulls and symbols like + are dropped.
			for(j = 0, i = 0; i < strarrSeptets.Length; i++) {
				intOutAsInt = Convert.ToInt32(strarrSeptets[i], 2);
				if(Char.IsLetterOrDigit(Convert.ToChar(intOutAsInt)) ||
					Char.IsPunctuation(Convert.ToChar(intOutAsInt)) ||
                    Char.IsWhiteSpace(Convert.ToChar(intOutAsInt))
				)
					strO.Append(Convert.ToChar(intOutAsInt));
			}
			return strO.ToString();
		}
		
	}
	/// <summary>
	/// Summary description for PDUExtract.
	/// </summary>
	public struct PDUExtract {
		/// <summary>
		/// Holds one chunk of the message text; PDUString holds the PDU built from it.
		/// </summary>
		public string OriginalMsg;
		public string PDUString;
	}
}
