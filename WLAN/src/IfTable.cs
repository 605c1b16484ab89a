/*
 * Finds the first network interface whose description contains a pattern, and reports its sent and
 * received packet counts from the IP Helper interface table. It uses the usual two-call pattern: a
 * size query, then a fill into an HGlobal buffer. That buffer holds a 4-byte row count followed by
 * fixed-size rows.
 */
using System;
using System.Runtime.InteropServices;

namespace WLAN
{
	/// <summary>
	/// This class is the wrapper over the IPHLPApi library 
	/// </summary>
	internal class IfTable
	{
		[DllImport("IPHlpApi.dll")]
		public extern static uint GetIfTable(IntPtr pIfTable, ref uint pdwSize, bool bOrder);


		/// <summary>
		/// This method sets the value of uintSent and uintRecd (out parameters) based on the pattern sent in as the first parameter.
		/// </summary>
		/// <param name="strPattern"></param>
		/// <param name="uintSent"></param>
		/// <param name="uintRecd"></param>
		public static void getIfTable(string strPattern, out uint uintSent, out uint uintRecd )
		{
			uint uintSize = 0;
			uint uintRtn;

			// With a null buffer this call only writes the required byte count into uintSize.
			GetIfTable(IntPtr.Zero, ref uintSize, false);
			IntPtr pTable = Marshal.AllocHGlobal((int)uintSize);

			uintRtn = GetIfTable(pTable, ref uintSize, false);
			
			//Read the first four bytes (which is an integer specifying the number of 
			//structures
			int intNumStrucs = Marshal.ReadInt32(pTable);

			//Move pointer length of int bytes
			long intCurrOffset = 4 + pTable.ToInt64();

			MIB_IFROW [] ifRow = new MIB_IFROW [intNumStrucs];
			
			System.Text.ASCIIEncoding objASCII = new System.Text.ASCIIEncoding();

            //Set the output parameters to 0 for the case that no match is found
            uintSent = 0;
            uintRecd = 0;

			int intLoop;
			for ( intLoop = 0 ; intLoop < intNumStrucs ; intLoop++ )
			{
				// Rows are read one after another at a stride of Marshal.SizeOf(MIB_IFROW),
				// starting just past the count.
				ifRow[intLoop] = (MIB_IFROW) Marshal.PtrToStructure(
					(IntPtr) intCurrOffset, typeof(MIB_IFROW));

				// The whole description buffer is decoded, trailing zero bytes included, and a
				// case-sensitive substring search is applied; an empty pattern matches the first
				// row.
				if ( objASCII.GetString(
					ifRow[intLoop].bDescr, 
					0, 
					ifRow[intLoop].bDescr.Length).IndexOf(strPattern) >= 0 )
				{
					// Sent is unicast plus non-unicast minus errors, e.g. 100 + 20 - 5 = 115, in
					// unsigned arithmetic.
					uintSent = ifRow[intLoop].dwOutUcastPkts + ifRow[intLoop].dwOutNUcastPkts - ifRow[intLoop].dwOutErrors;
					uintRecd = ifRow[intLoop].dwInUcastPkts;
					break;
				}
				
				intCurrOffset += Marshal.SizeOf(typeof(MIB_IFROW));
			}

			// This is reached after both a match and a full scan, because the break only leaves
			// the loop.
			Marshal.FreeHGlobal(pTable);
		}
	}
}
