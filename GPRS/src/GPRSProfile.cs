/*
 * Stores a saved GPRS connection profile: access point and compression, the dial-up number and
 * domain, user name and password, name and WINS servers. GPRSModem.Connect reads it and the GUI's
 * GPRS profile form binds to it; ProfilesManager saves it as XML under the root GPRSProfile.
 */
using System;
using GallaRia.DotNet.Safari.Modules;
using System.Xml.Serialization;

namespace GPRS
{
	[Serializable(), XmlRootAttribute(ElementName="GPRSProfile")]
	public class GPRSProfile : SafariProfile
	{
		GPRSInfo m_objGPRSInfo;
		DialupInfo m_objDialupInfo;
		UserSecurity m_objUserSecurity;
		DNSInfo m_objDNSInfo;
		WINSInfo m_objWINSInfo;

		public GPRSProfile()
		{
			m_strProfileName = "";
			m_objGPRSInfo = new GPRSInfo();
			m_objDialupInfo = new DialupInfo();
			m_objUserSecurity = new UserSecurity();
			m_objDNSInfo = new DNSInfo();
			m_objWINSInfo = new WINSInfo();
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

		public GPRSInfo GPRSInformation
		{
			get { return m_objGPRSInfo; }
			set { m_objGPRSInfo = value; }
		}

		public DialupInfo DialupInformation
		{
			get { return m_objDialupInfo; }
			set { m_objDialupInfo = value; }
		}

		public UserSecurity UserSecurityInformation
		{
			get { return m_objUserSecurity; }
			set { m_objUserSecurity = value; }
		}

		public DNSInfo DNSInformation
		{
			get { return m_objDNSInfo; }
			set { m_objDNSInfo = value; }
		}

		public WINSInfo WINSInformation
		{
			get { return m_objWINSInfo; }
			set { m_objWINSInfo = value; }
		}
	}
}
