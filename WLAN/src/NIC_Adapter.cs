/*
 * Looks up one adapter's DHCP flag, DHCP server address and first IP address through the IP Helper
 * GetAdaptersInfo call. The native buffer is not marshalled as structs. The classes below read
 * each field at a fixed byte offset through MarshalPtr, with offsets that assume 32-bit pointers.
 * getDHCPData allocates the buffer, parses entries and matches the adapter by substring. It frees
 * the buffer on every exit path.
 */
using System;
using System.Runtime.InteropServices;

namespace WLAN
{
	/* Information about an IP address string */
	internal class IP_ADDRESS_STRING
	{
		public string String;

		public IP_ADDRESS_STRING(IntPtr ptrSource, int intOffset)
		{
			// The IP Helper address string is a fixed 16-byte character buffer.
			this.String = MarshalPtr.getASCIIString(ptrSource, intOffset, 16);
		}
	}

	/* Internal representation is an IP address string, an IP mask string, and
	 * a context value
	 */
	internal class IP_ADDR_STRING
	{
		public IntPtr Next;				/* struct _IP_ADDR_STRING */
		public IP_ADDRESS_STRING IPAddress;
		public IP_ADDRESS_STRING IPMask;
		/* Context value (ex: NTEContext) returned in AddIPAddr() (same thing as DWORD)*/
		public int Context;

		/// <summary>
		/// Layout: Next at 0, a 16-byte address at 4, a 16-byte mask at 20 (4+16) and Context at 36
		/// (20+16), 40 bytes in all.
		/// </summary>
		public IP_ADDR_STRING(IntPtr ptrSource)
		{
			this.Next = MarshalPtr.getIntPtr(ptrSource, 0);
			this.IPAddress = new IP_ADDRESS_STRING(ptrSource, 4);
			this.IPMask = new IP_ADDRESS_STRING(ptrSource, 20);
			this.Context = MarshalPtr.getInt(ptrSource, 36);
		}
	}

	/* Information about a single adapter */
	internal class IP_ADAPTER_INFO
	{
		public IntPtr Next;				/* struct _IP_ADAPTER_INFO */
		public uint ComboIndex;
		public string AdapterName;
		public string Description;
		public uint AddressLength;
		public byte[] Address;
		public uint Index;
		public uint Type;
		public uint DhcpEnabled;
		public IP_ADDR_STRING CurrentIpAddress; /* ptr */
		public IP_ADDR_STRING IpAddressList;
		public IP_ADDR_STRING GatewayList;
		public IP_ADDR_STRING DhcpServer;
		public uint HaveWins;
		public IP_ADDR_STRING PrimaryWinsServer;
		public IP_ADDR_STRING SecondaryWinsServer;
		public int LeaseObtained;
		public int LeaseExpires;

		/// <summary>
		/// Offsets follow the 32-bit native layout: a 260-byte name at 8 ends at 268, a 132-byte
		/// description ends at 400, then the length and an 8-byte address run to 412, followed by
		/// Index, Type and DhcpEnabled at 4-byte steps.
		/// </summary>
		public IP_ADAPTER_INFO(IntPtr ptrSource)
		{
			this.Next = MarshalPtr.getIntPtr(ptrSource, 0);
			this.ComboIndex = MarshalPtr.getUInt(ptrSource, 4);
			this.AdapterName = MarshalPtr.getASCIIString(ptrSource, 8, 256);
			this.Description = MarshalPtr.getASCIIString(ptrSource, 268, 128);

			this.AddressLength = MarshalPtr.getUInt(ptrSource, 400);
			this.Address = MarshalPtr.getByteArray(ptrSource, 404, 8);

			this.Index = MarshalPtr.getUInt(ptrSource, 412);
			this.Type = MarshalPtr.getUInt(ptrSource, 416);
			this.DhcpEnabled = MarshalPtr.getUInt(ptrSource, 420);
			
			// Each embedded address block is 40 bytes, hence 428, 468 and 508, then HaveWins at
			// 548, two more blocks at 552 and 592, and lease times at 632 and 636; only the first
			// entry of each list is read.
			this.IpAddressList = new IP_ADDR_STRING(new IntPtr((int)ptrSource+428));
			this.GatewayList = new IP_ADDR_STRING(new IntPtr((int)ptrSource+468));
			this.DhcpServer = new IP_ADDR_STRING(new IntPtr((int)ptrSource+508));

			this.HaveWins = MarshalPtr.getUInt(ptrSource, 548);
			this.PrimaryWinsServer = new IP_ADDR_STRING(new IntPtr((int)ptrSource+552));
			this.SecondaryWinsServer = new IP_ADDR_STRING(new IntPtr((int)ptrSource+592));
			
			this.LeaseObtained = MarshalPtr.getInt(ptrSource, 632);
			this.LeaseExpires = MarshalPtr.getInt(ptrSource, 636);
		}
	}

	/// <summary>
	/// This class provides the wrapper for the natively exported methods to query
	/// information about the Network Interface Cards's adapter
	/// </summary>
	internal class NIC_Adapter
	{
		[DllImport("iphlpapi.dll", EntryPoint = "GetAdaptersInfo")]
		private static extern int GetAdaptersInfo(IntPtr pAdapterInfo, ref int pOutBufLen);


		/// <summary>
		/// GetDHCPData retrieves the DHCP related information given a AdapterName (eg. D-Link) or the 
		/// AdapterDescription (eg: D-Link DWL-650 11Mbps).
		/// The three parameters to the function are return parameters.
		/// </summary>
		public static void getDHCPData(
				string strAdapter, 
				out bool blnDHCPEnabled, 
				out string strDHCPServer, 
				out string strIPAddress)
		{
			// These defaults are what callers get when the call fails or no adapter matches.
			blnDHCPEnabled = false;
			strIPAddress = strDHCPServer = "";

			IntPtr ptrAdapterInfo = IntPtr.Zero;
			int intStatus, intSizeAdapterInfo;

			IP_ADAPTER_INFO ipai;
			
			try
			{
				intSizeAdapterInfo = 0;
				// With a zero-length buffer the call fails but writes the required size into
				// intSizeAdapterInfo.
				intStatus = GetAdaptersInfo(ptrAdapterInfo, ref intSizeAdapterInfo);

                //Allocate a buffer of the size reported by the first call
                ptrAdapterInfo = MarshalMemory.AllocateMemory((uint)intSizeAdapterInfo);
                intStatus = GetAdaptersInfo(ptrAdapterInfo, ref intSizeAdapterInfo);
                
                // Zero is the success status; parsing also needs a non-zero buffer, since the
                // readers would otherwise return empty values.
                if(intStatus == 0 && ptrAdapterInfo != IntPtr.Zero)
				{
					ipai = new IP_ADAPTER_INFO(ptrAdapterInfo);

					// The first adapter whose description or name contains strAdapter wins,
					// case-sensitively, e.g. "D-Link" matches "D-Link DWL-650 11Mbps".
					if ( ipai.Description.IndexOf(strAdapter) >= 0 ||
						ipai.AdapterName.IndexOf(strAdapter) >= 0 )
					{
						//get the information
						blnDHCPEnabled = Convert.ToBoolean(ipai.DhcpEnabled);
						strDHCPServer = ipai.DhcpServer.IPAddress.String;
						strIPAddress = ipai.IpAddressList.IPAddress.String;
					}
					else
					{
						// The walk stops when Next is zero or equals the buffer start.
						while ( ipai.Next != IntPtr.Zero && ipai.Next != ptrAdapterInfo )
						{
							ipai = new IP_ADAPTER_INFO(ipai.Next);

							if ( ipai.Description.IndexOf(strAdapter) >= 0 ||
								ipai.AdapterName.IndexOf(strAdapter) >= 0 )
							{
								//get the information
								blnDHCPEnabled = Convert.ToBoolean(ipai.DhcpEnabled);
								strDHCPServer = ipai.DhcpServer.IPAddress.String;
								strIPAddress = ipai.IpAddressList.IPAddress.String;
								break;
							}
						}
					}

				}
			}
			catch(Exception)
			{
				// The bare throw keeps the original stack trace, and the finally block still frees
				// the buffer.
				throw;
			}
			finally
			{
				// Freeing here covers success, no match and exceptions thrown while parsing.
				if ( ptrAdapterInfo != IntPtr.Zero )
					MarshalMemory.DeallocateMemory(ptrAdapterInfo);
			}
		}
	}
}
