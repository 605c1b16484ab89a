/*
 * One operator of the list getListOfNetworks builds, with its mobile country and network codes.
 */
using GallaRia.DotNet.Safari.Management;

namespace GPRS
{
	public class GPRSNetwork : BearerNetwork, IGPRSNetwork
	{
		uint m_uintMCC;
		uint m_uintMNC;

		public uint MCC
		{
			get { return m_uintMCC; }
			set { m_uintMCC = value; }
		}

		public uint MNC
		{
			get { return m_uintMNC; }
			set { m_uintMNC = value; }
		}
	}
}
