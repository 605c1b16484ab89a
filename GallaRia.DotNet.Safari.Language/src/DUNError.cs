/*
 * Turns a dial-up networking error code into a key-style string by putting an underscore in front
 * of it; no resource lookup happens here.
 */
using System;

namespace GallaRia.DotNet.Safari.Language
{

	/// <summary>
	/// DUN class - provides text for DUN API error codes.
	/// </summary>
	public class DUNError
	{
		/// <summary>
		/// Constructor.
		/// </summary>
		public DUNError()
		{
		}
		
		/// <summary>
		/// Returns the text for a DUN API error code, made up of an
		/// underscore followed by the error code.
		/// </summary>
		/// <param name="intErrorCode">Integer containing the error code for
		/// a DUN API function return.</param>
		/// <returns>String with the DUN API error description</returns>
		public static string getString(int intErrorCode)
		{
			// Uses the default integer formatting, so code 5 gives "_5" and 0 gives "_0".
			return "_" + intErrorCode.ToString();
		}
	}
}
