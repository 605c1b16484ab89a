/*
 * Stores a saved dial-up connection profile: the phone number and domain, user name and password.
 * DialupModem.Connect reads it and the GUI's dial-up profile form binds to it; ProfilesManager saves
 * it as XML under the root DialupProfile.
 */
using System;
using GallaRia.DotNet.Safari.Modules;
using System.Xml.Serialization;

namespace Dialup
{
	[Serializable(), XmlRootAttribute(ElementName="DialupProfile")]
	public class DialupProfile : SafariProfile
	{
		DialupInfo m_objDialupInfo;
		UserSecurity m_objUserSecurity;

		public DialupProfile()
		{
			m_strProfileName = "";
			m_objDialupInfo = new DialupInfo();
			m_objUserSecurity = new UserSecurity();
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
	}
}
