/*
 * Stores a saved wireless profile. The GUI's WLAN profile form edits GeneralInformation,
 * SecurityInformation and EncryptionInformation; WLan.Connect and ProfilesManager read
 * WLANInformation and WLANSecurity. Those two are views of the same settings, so what the form
 * saves is what Connect uses. Saved as XML under the root WLANProfile.
 */
using System;
using GallaRia.DotNet.Safari.Modules;
using System.Xml.Serialization;

namespace WLAN
{
	[Serializable(), XmlRootAttribute(ElementName="WLANProfile")]
	public class WLANProfile : SafariProfile
	{
		WLANGeneralInfo m_objGeneralInfo;
		WLANSecurityInfo m_objSecurityInfo;
		WLANEncryptionInfo m_objEncryptionInfo;

		public WLANProfile()
		{
			m_strProfileName = "";
			m_objGeneralInfo = new WLANGeneralInfo();
			m_objSecurityInfo = new WLANSecurityInfo();
			m_objEncryptionInfo = new WLANEncryptionInfo();
		}

		public override VPNConnectionType TypeOfVPN
		{
			get { return m_enVPN; }
			set { m_enVPN = value; }
		}

		public override string ProfileName
		{
			get { return m_strProfileName; }
			set { m_strProfileName = value; }
		}

		public WLANGeneralInfo GeneralInformation
		{
			get { return m_objGeneralInfo; }
			set { m_objGeneralInfo = value; }
		}

		public WLANSecurityInfo SecurityInformation
		{
			get { return m_objSecurityInfo; }
			set { m_objSecurityInfo = value; }
		}

		public WLANEncryptionInfo EncryptionInformation
		{
			get { return m_objEncryptionInfo; }
			set { m_objEncryptionInfo = value; }
		}

		/// <summary>
		/// SSID and network mode of GeneralInformation.
		/// </summary>
		public WLANInfo WLANInformation
		{
			get { return new WLANInfo(m_objGeneralInfo.SSID, "", m_objGeneralInfo.OperatingMode, 0, 0); }
			set
			{
				m_objGeneralInfo.SSID = value.SSID;
				m_objGeneralInfo.OperatingMode = value.NetworkMode;
			}
		}

		/// <summary>
		/// WEP on (data encryption WEP), authentication of SecurityInformation, key of
		/// EncryptionInformation.
		/// </summary>
		public WLANSecurity WLANSecurity
		{
			get
			{
				return new WLANSecurity(m_objSecurityInfo.DataEncryption == WLANDataEncr.WEP, m_objEncryptionInfo.EncryptionBitSize,
					m_objSecurityInfo.NetworkAuthentication, m_objEncryptionInfo.KeyType, m_objEncryptionInfo.KeyIndex, m_objEncryptionInfo.Key);
			}
			set
			{
				m_objSecurityInfo.DataEncryption = value.Enable ? WLANDataEncr.WEP : WLANDataEncr.None;
				m_objSecurityInfo.NetworkAuthentication = value.AuthenticationMode;
				m_objEncryptionInfo.EncryptionBitSize = value.EncryptionLength;
				m_objEncryptionInfo.KeyType = value.KeyType;
				m_objEncryptionInfo.KeyIndex = value.KeyIndex;
				m_objEncryptionInfo.Key = value.KeyValue;
			}
		}

		/// <summary>
		/// Looked up by name and called static by the profile dialogs before a save, as LANProfile's;
		/// the dialog has already checked the name and SSID, so it adds no rule of its own.
		/// </summary>
		public static void validateProfile(SafariProfile objProfile)
		{
		}
	}
}
