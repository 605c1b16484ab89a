/*
 * Holds the single wired network entry that Lan.getListOfNetworks builds for the adapter; its
 * address details sit in a LanTCPIPInfo that starts null and is set after construction, and the
 * MAC address is always reported empty.
 */
using GallaRia.DotNet.Safari.Modules;
using GallaRia.DotNet.Safari.Management;

namespace LAN
{
    public class LanBearerNetwork : BearerNetwork, ILANNetwork
    {
        LanTCPIPInfo m_objTcpInfo;
        public LanBearerNetwork()
        {
            m_objTcpInfo = null;
        }

		public string MacAddress
		{
			get
			{
				return "";
			}
		}

        public LanTCPIPInfo objTCPIPInfo
        {

            get
            {
                return m_objTcpInfo;
            }
            set
            {
                m_objTcpInfo = value;
            }
        }
    }
}
