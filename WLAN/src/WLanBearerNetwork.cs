/*
 * One access point of the list WLan.getListOfNetworks builds (LongName its MAC address, ShortName
 * its SSID). The scan window joins it through this object: setting SSID, SetWepKey and
 * RemoveWepKey act on the card in use; Channel and NetworkMode are read from the card.
 */
using GallaRia.DotNet.Safari.Management;

namespace WLAN
{
	public class WLanBearerNetwork : BearerNetwork, IWLANNetwork
	{
		string m_strSSID = "";
		string m_strRealMAC = "";
		int m_intSignalStrength;
		uint m_uintTransmitRate;
		uint m_uintWEPEnabled;
		int m_intKeyIndex;

		public string SSID
		{
			get { return m_strSSID; }
			set
			{
				string strSSID = value;
				int intLen = strSSID.Length;
				m_strSSID = value;
				WLAN_API.WLANSetSSId(ref strSSID, ref intLen);
			}
		}

		public int Channel
		{
			get
			{
				int intChannel = 0;
				WLAN_API.WLANGetConfiguration(ref intChannel);
				return intChannel;
			}
			set { WLAN_API.WLANSetConfiguration(ref value); }
		}

		public uint TransmitRate
		{
			get { return m_uintTransmitRate; }
			set { m_uintTransmitRate = value; }
		}

		public int SignalStrength
		{
			get { return m_intSignalStrength; }
			set { m_intSignalStrength = value; }
		}

		public int NetworkMode
		{
			get
			{
				int intMode = 0;
				WLAN_API.WLANGetNetworkMode(ref intMode);
				return intMode;
			}
			set { WLAN_API.WLANSetNetworkMode(ref value); }
		}

		public string MacAddress
		{
			get { return m_strRealMAC; }
		}

		public string RealMACAddress
		{
			get { return m_strRealMAC; }
			set { m_strRealMAC = value; }
		}

		public uint WEPEnabled
		{
			get { return m_uintWEPEnabled; }
			set { m_uintWEPEnabled = value; }
		}

		public bool SetWepKey(string strKey, int intKeyIndex, ref int intAuthMode, ref int intWepStatus, bool bKeyType)
		{
			m_intKeyIndex = intKeyIndex;
			return WLAN_API.WLANSetWEP(strKey, intKeyIndex, ref intAuthMode, ref intWepStatus, bKeyType) == WLAN_STATUS.STATUS_SUCCESS && intWepStatus == 0;
		}

		public bool RemoveWepKey()
		{
			return WLAN_API.WLANRemoveWEPKey(ref m_intKeyIndex) == WLAN_STATUS.STATUS_SUCCESS;
		}
	}
}
